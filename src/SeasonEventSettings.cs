/// <summary>
/// One event as the server describes it. Start and end are Unix times in seconds.
/// </summary>
public class SeasonEventSettings
{
	public int EventID;
	public long StartTime;
	public long EndTime;
	/// <summary>
	/// The page that explains how to play the event.
	/// </summary>
	public int HelpID;
	public string HelpURL;
}
