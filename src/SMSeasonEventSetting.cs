/// <summary>
/// One event on the device side: the atlas and sprite name of its banner.
/// </summary>
public class SMSeasonEventSetting
{
	public string BannerAtlas;
	public string BannerName;
}
