using System.Collections.Generic;

/// <summary>
/// The banners to fetch: their location (BaseURL) and the list of files.
/// </summary>
public class LinkBannerSetting
{
	public string BaseURL;
	public List<LinkBannerDetail> BannerList = new List<LinkBannerDetail>();
}
