/// <summary>
/// Game settings sent by the server.
/// </summary>
public class GameProfile
{
	public string LinkBannerBaseURL;
	public GDPRSetting mGDPRSetting = new GDPRSetting();
	/// <summary>
	/// The stage number of the furthest stage released to players.
	/// </summary>
	public int MaxLevel;
	/// <summary>
	/// 1 while the game is under maintenance, 0 otherwise.
	/// </summary>
	public int MaintenanceMode;

	[System.Text.Json.Serialization.JsonIgnore]
	public bool IsMaintenanceMode
	{
		get { return MaintenanceMode != 0; }
	}
}
