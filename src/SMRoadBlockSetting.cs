/// <summary>
/// A road block on the map.
/// </summary>
public class SMRoadBlockSetting
{
	public int mStageNo;
	public int RoadBlockID;
	/// <summary>
	/// The road block's stage number, in the form Def.GetStageNo returns.
	/// </summary>
	public int RoadBlockLevel;
}
