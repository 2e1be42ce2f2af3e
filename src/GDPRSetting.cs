/// <summary>
/// プライバシー設定
/// </summary>
public class GDPRSetting
{
	public string mOptOutURL;
}
