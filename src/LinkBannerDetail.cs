/// <summary>
/// バナー一つのファイル名
/// </summary>
public class LinkBannerDetail
{
	public string FileName;
}
