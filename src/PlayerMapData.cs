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
}
