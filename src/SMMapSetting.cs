/// <summary>
/// Settings for one map (course).
/// </summary>
public class SMMapSetting
{
	/// <summary>
	/// The furthest stage released to players on this map.
	/// </summary>
	public int AvailableMaxLevel;
}
