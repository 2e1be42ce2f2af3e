using System;
using System.Collections.Generic;

/// <summary>
/// The player's progress on one map (course).
/// </summary>
public class PlayerMapData
{
	public Dictionary<int, Player.STAGE_STATUS> StageStatus = new Dictionary<int, Player.STAGE_STATUS>();
	public int RoadBlockReachLevel;
	public int NextRoadBlockLevel;
	public DateTime RoadBlockReachTime;
	/// <summary>
	/// The stage number of the furthest stage the player can play.
	/// </summary>
	public int PlayableMaxLevel = Def.GetStageNo(1, 0);

	/// <summary>
	/// The furthest opened stage, as a main stage number with sub-stage 0. Not saved.
	/// </summary>
	[System.Text.Json.Serialization.JsonIgnore]
	public int MaxLevel
	{
		get
		{
			int max = 0;
			foreach (int stageNo in StageStatus.Keys)
			{
				int stage;
				int sub;
				Def.SplitStageNo(stageNo, out stage, out sub);
				max = Math.Max(max, Def.GetStageNo(stage, 0));
			}
			return max;
		}
	}
}
