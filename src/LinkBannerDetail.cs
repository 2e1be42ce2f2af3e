/// <summary>
/// The file name of one banner.
/// </summary>
public class LinkBannerDetail
{
	public string FileName;
}
