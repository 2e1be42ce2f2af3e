/// <summary>
/// The user's option settings, saved to options.json.
/// </summary>
public class Options
{
	public bool BGMEnable = true;
	public bool SEEnable = true;
	public bool ComboCutIn = true;
	public bool UseNotification = true;
	/// <summary>
	/// The ID and name of the logged-in SNS account; empty until a login stores them.
	/// </summary>
	public string FbID = string.Empty;
	public string FbName = string.Empty;
}
