using System;
using System.Collections.Generic;

/// <summary>
/// プレイヤーの保存データ（マップの進み具合、取得時刻、アクセサリ）
/// </summary>
public class PlayerData
{
	public DateTime LastGetGiftTime = DateTimeUtil.UnitLocalTimeEpoch;
	public DateTime LastGetFriendTime = DateTimeUtil.UnitLocalTimeEpoch;
	public DateTime LastGetApplyTime = DateTimeUtil.UnitLocalTimeEpoch;
	public DateTime LastGetSocialTime = DateTimeUtil.UnitLocalTimeEpoch;
	public DateTime LastGetSupportTime = DateTimeUtil.UnitLocalTimeEpoch;
	public DateTime LastGetSupportPurchaseTime = DateTimeUtil.UnitLocalTimeEpoch;
	public DateTime LastGiftExpiredCheckTime = DateTimeUtil.UnitLocalTimeEpoch;
	/// <summary>
	/// 最後にフレンドヘルプを頼んだ時刻
	/// </summary>
	public DateTime LastSentFriendHelpTime = DateTimeUtil.UnitLocalTimeEpoch;
	/// <summary>
	/// 今いるシリーズとイベント
	/// </summary>
	public Def.SERIES CurrentSeries = Def.SERIES.SM_FIRST;
	public int CurrentEventID;
	/// <summary>
	/// 持っているアクセサリの番号
	/// </summary>
	public List<int> Accessories = new List<int>();
	/// <summary>
	/// 新しく手に入れたと知らせ済みのアクセサリの数
	/// </summary>
	public int UnlockAccessoriesNoticeCount;
	public Dictionary<Def.SERIES, PlayerMapData> MapData = new Dictionary<Def.SERIES, PlayerMapData>();
	public Dictionary<int, PlayerEventData> EventData = new Dictionary<int, PlayerEventData>();

	public void GetMapData(Def.SERIES a_series, out PlayerMapData a_data)
	{
		if (!MapData.TryGetValue(a_series, out a_data))
		{
			// 初めてのマップは、次のロードブロックが一つ目（無ければ 999）
			a_data = new PlayerMapData();
			List<SMRoadBlockSetting> roadBlocks = new List<SMRoadBlockSetting>(GameMain.GetSeriesMapPageData(a_series).RoadBlockDataList.Values);
			roadBlocks.Sort((x, y) => x.RoadBlockID - y.RoadBlockID);
			a_data.NextRoadBlockLevel = roadBlocks.Count > 0 ? roadBlocks[0].RoadBlockLevel : Def.GetStageNo(999, 0);
		}
	}

	public void GetMapData(Def.SERIES a_series, int a_eventID, out PlayerEventData a_data)
	{
		if (!EventData.TryGetValue(a_eventID, out a_data))
		{
			a_data = new PlayerEventData();
		}
	}

	public void SetMapData(Def.SERIES a_series, PlayerMapData a_data)
	{
		MapData[a_series] = a_data;
	}

	public void SetMapData(int a_eventID, PlayerEventData a_data)
	{
		EventData[a_eventID] = a_data;
	}

	/// <summary>
	/// イベントの進み具合を消す。消したら true
	/// </summary>
	public bool RemoveMapData(int a_eventID, PlayerEventData a_data)
	{
		return EventData.Remove(a_eventID);
	}
}
