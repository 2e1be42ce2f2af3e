using System;
using System.Collections.Generic;

/// <summary>
/// 一つのマップ（コース）の進み具合
/// </summary>
public class PlayerMapData
{
	public Dictionary<int, Player.STAGE_STATUS> StageStatus = new Dictionary<int, Player.STAGE_STATUS>();
	public int RoadBlockReachLevel;
	public int NextRoadBlockLevel;
	public DateTime RoadBlockReachTime;
	/// <summary>
	/// 遊べる一番先のステージ番号
	/// </summary>
	public int PlayableMaxLevel = Def.GetStageNo(1, 0);

	/// <summary>
	/// 開いている一番先のステージ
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
