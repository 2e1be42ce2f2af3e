/// <summary>
/// SNS アイコンを読み込み中の行
/// </summary>
public class IconCheckData
{
	public UISprite boardImage;
	public UISprite loadingIcon;
	public int uuid;
	public int iconid;
}
