/// <summary>
/// The privacy settings.
/// </summary>
public class GDPRSetting
{
	public string mOptOutURL;
}
