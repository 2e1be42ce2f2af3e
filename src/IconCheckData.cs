/// <summary>
/// A row whose SNS icon is still loading.
/// </summary>
public class IconCheckData
{
	public UISprite boardImage;
	public UISprite loadingIcon;
	public int uuid;
	public int iconid;
}
