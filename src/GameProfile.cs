/// <summary>
/// サーバーのゲーム設定
/// </summary>
public class GameProfile
{
	public string LinkBannerBaseURL;
	public GDPRSetting mGDPRSetting = new GDPRSetting();
	/// <summary>
	/// 公開されている一番先のステージ番号
	/// </summary>
	public int MaxLevel;
	/// <summary>
	/// メンテナンス中なら 1
	/// </summary>
	public int MaintenanceMode;

	[System.Text.Json.Serialization.JsonIgnore]
	public bool IsMaintenanceMode
	{
		get { return MaintenanceMode != 0; }
	}
}
