/// <summary>
/// サーバーのゲーム設定
/// </summary>
public class GameProfile
{
	public string LinkBannerBaseURL;
	public GDPRSetting mGDPRSetting = new GDPRSetting();
}
