using System;
using System.Collections.Generic;

/// <summary>
/// The player's saved data: map progress, last fetch times and accessories.
/// </summary>
public class PlayerData
{
	public DateTime LastGetGiftTime = DateTimeUtil.UnixLocalTimeEpoch;
	public DateTime LastGetFriendTime = DateTimeUtil.UnixLocalTimeEpoch;
	public DateTime LastGetApplyTime = DateTimeUtil.UnixLocalTimeEpoch;
	public DateTime LastGetSocialTime = DateTimeUtil.UnixLocalTimeEpoch;
	public DateTime LastGetSupportTime = DateTimeUtil.UnixLocalTimeEpoch;
	public DateTime LastGetSupportPurchaseTime = DateTimeUtil.UnixLocalTimeEpoch;
	public DateTime LastGiftExpiredCheckTime = DateTimeUtil.UnixLocalTimeEpoch;
	/// <summary>
	/// When the player last asked friends for help.
	/// </summary>
	public DateTime LastSentFriendHelpTime = DateTimeUtil.UnixLocalTimeEpoch;
	/// <summary>
	/// The series and the event the player is in now.
	/// </summary>
	public Def.SERIES CurrentSeries = Def.SERIES.SM_FIRST;
	public int CurrentEventID;
	/// <summary>
	/// The numbers of the accessories the player owns.
	/// </summary>
	public List<int> Accessories = new List<int>();
	/// <summary>
	/// How many newly gained accessories the player has already been told about.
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
	/// Removes the progress of an event. Returns true if there was progress to remove.
	/// </summary>
	public bool RemoveMapData(int a_eventID, PlayerEventData a_data)
	{
		return EventData.Remove(a_eventID);
	}
}
