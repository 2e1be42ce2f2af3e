/// <summary>
/// 端末側のイベント一つ：バナーのアトラスとスプライト名
/// </summary>
public class SMSeasonEventSetting
{
	public string BannerAtlas;
	public string BannerName;
}
