using System.Collections.Generic;

/// <summary>
/// The map data of one series.
/// </summary>
public class SMMapPageData
{
	public Dictionary<int, SMRoadBlockSetting> RoadBlockDataList = new Dictionary<int, SMRoadBlockSetting>();
	/// <summary>
	/// The maps, one per course.
	/// </summary>
	public List<SMMapSetting> Maps = new List<SMMapSetting>();

	public SMMapSetting GetMap(int a_course)
	{
		return Maps[a_course];
	}

	/// <summary>
	/// Returns the road block that stands at that stage, or null when there is none.
	/// </summary>
	public SMRoadBlockSetting GetRoadBlock(int a_stage, int a_sub, int a_course)
	{
		foreach (SMRoadBlockSetting roadBlock in RoadBlockDataList.Values)
		{
			if (roadBlock.mStageNo == a_stage && a_sub == 0)
			{
				return roadBlock;
			}
		}
		return null;
	}
}
