using System.Collections.Generic;

/// <summary>
/// 取ってくるバナー：置き場所（BaseURL）とファイルの一覧
/// </summary>
public class LinkBannerSetting
{
	public string BaseURL;
	public List<LinkBannerDetail> BannerList = new List<LinkBannerDetail>();
}
