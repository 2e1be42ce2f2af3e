using System.Collections.Generic;
using System.Text.Json.Serialization;

/// <summary>
/// The player's save data.
/// </summary>
public class Player
{
	public enum NOTIFICATION_STATUS
	{
		NONE,
		NOTIFY,
	}

	public enum STAGE_STATUS
	{
		LOCK,
		UNLOCK,
		CLEAR,
	}

	public int UUID;
	public string NickName = "Player";
	public long ServerTime;
	public PlayerData Data = new PlayerData();
	/// <summary>
	/// The mailbox.
	/// </summary>
	public Dictionary<string, GiftItem> Gifts = new Dictionary<string, GiftItem>();
	public Dictionary<int, MyFriend> Friends = new Dictionary<int, MyFriend>();
	/// <summary>
	/// The record of what was sent to each friend.
	/// </summary>
	public Dictionary<int, PlayerSendData> SendInfo = new Dictionary<int, PlayerSendData>();
	/// <summary>
	/// Friends whose NEW mark has already been shown.
	/// </summary>
	public List<int> NotifiedFriends = new List<int>();
	public List<int> Companions = new List<int>();
	/// <summary>
	/// Each partner's level, and the experience gained within that level.
	/// </summary>
	public Dictionary<int, int> CompanionLevel = new Dictionary<int, int>();
	public Dictionary<int, int> CompanionXP = new Dictionary<int, int>();
	public List<int> Skins = new List<int>();
	/// <summary>
	/// Stories the player has finished watching.
	/// </summary>
	public List<int> CompletedStories = new List<int>();
	/// <summary>
	/// Players with a friend request in progress.
	/// </summary>
	public Dictionary<int, MyFriend> ApplyFriends = new Dictionary<int, MyFriend>();
	/// <summary>
	/// The number of the furthest stage that can be played.
	/// </summary>
	public int PlayableMaxLevel = Def.GetStageNo(1, 0);
	public List<PlayerClearData> ClearData = new List<PlayerClearData>();
	public int CurrentLevel = 1;
	/// <summary>
	/// The number of the furthest stage cleared.
	/// </summary>
	public int ClearedStageNo;
	public int TotalStars;
	public int LifeCount = Constants.MAX_LIFE;
	public int GrowUp;
	public int GrowUpPiece;
	public int HeartUpPiece;
	public int RoadBlockKey;
	public int RoadBlockTicket;
	public long TotalTrophy;
	/// <summary>
	/// Paid gems.
	/// </summary>
	public int MainDollar;
	/// <summary>
	/// Free gems.
	/// </summary>
	public int SubDollar;
	/// <summary>
	/// The number of boosters bought.
	/// </summary>
	public Dictionary<Def.BOOSTER_KIND, int> BoosterNum = new Dictionary<Def.BOOSTER_KIND, int>();
	/// <summary>
	/// The number of boosters received.
	/// </summary>
	public Dictionary<Def.BOOSTER_KIND, int> FreeBoosterNum = new Dictionary<Def.BOOSTER_KIND, int>();

	[JsonIgnore]
	public int MaxLifeCount
	{
		get { return Constants.MAX_LIFE; }
	}

	/// <summary>
	/// The total number of gems held.
	/// </summary>
	[JsonIgnore]
	public int Dollar
	{
		get { return MainDollar + SubDollar; }
	}

	public void SetDollar(int a_amount, bool a_isMain)
	{
		if (a_isMain)
		{
			MainDollar = a_amount;
		}
		else
		{
			SubDollar = a_amount;
		}
	}

	/// <summary>
	/// True if the purchase limit has not been reached. A limit of 0 or less means no limit.
	/// </summary>
	public bool IsEnablePurchaseItem(int a_shopItemID, int a_limit, int a_count)
	{
		return a_limit <= 0 || a_count < a_limit;
	}

	/// <summary>
	/// Returns the number of boosters, bought and received together.
	/// </summary>
	public int GetBoosterNum(Def.BOOSTER_KIND a_kind)
	{
		return Count(BoosterNum, a_kind) + Count(FreeBoosterNum, a_kind);
	}

	private static int Count(Dictionary<Def.BOOSTER_KIND, int> a_nums, Def.BOOSTER_KIND a_kind)
	{
		int num;
		a_nums.TryGetValue(a_kind, out num);
		return num;
	}

	public void AddBoosterNum(Def.BOOSTER_KIND a_kind, int a_num)
	{
		BoosterNum[a_kind] = System.Math.Min(Count(BoosterNum, a_kind) + a_num, Constants.HAVE_LIMIT_SD);
	}

	public void AddFreeBoosterNum(Def.BOOSTER_KIND a_kind, int a_num)
	{
		FreeBoosterNum[a_kind] = System.Math.Min(Count(FreeBoosterNum, a_kind) + a_num, Constants.HAVE_LIMIT_SD);
	}

	/// <summary>
	/// Removes a_num boosters, using up the received ones first.
	/// </summary>
	public void SubBoosterNum(Def.BOOSTER_KIND a_kind, int a_num)
	{
		int free = System.Math.Min(Count(FreeBoosterNum, a_kind), a_num);
		FreeBoosterNum[a_kind] = Count(FreeBoosterNum, a_kind) - free;
		BoosterNum[a_kind] = System.Math.Max(Count(BoosterNum, a_kind) - (a_num - free), 0);
	}

	public void AddLifeCount(int a_num)
	{
		LifeCount += a_num;
	}

	public void AddGrowup(int a_num)
	{
		GrowUp += a_num;
	}

	public void SubGrowup(int a_num)
	{
		GrowUp -= a_num;
	}

	public void AddGrowupPiece(int a_num)
	{
		GrowUpPiece += a_num;
	}

	public void SubGrowupPiece(int a_num)
	{
		GrowUpPiece -= a_num;
	}

	public void AddHeartPiece(int a_num)
	{
		HeartUpPiece += a_num;
	}

	public void SubHeartPiece(int a_num)
	{
		HeartUpPiece -= a_num;
	}

	public void AddRoadBlockKey(int a_num)
	{
		RoadBlockKey += a_num;
	}

	public void SubRoadBlockKey(int a_num)
	{
		RoadBlockKey -= a_num;
	}

	public void AddRoadBlockTicket(int a_num)
	{
		RoadBlockTicket += a_num;
	}

	public void SubRoadBlockTicket(int a_num)
	{
		RoadBlockTicket -= a_num;
	}

	public void AddTrophy(int a_num)
	{
		TotalTrophy += a_num;
	}

	public void SubTrophy(int a_num)
	{
		TotalTrophy -= a_num;
	}

	public void RemoveGift(GiftItem a_gift)
	{
		foreach (KeyValuePair<string, GiftItem> entry in Gifts)
		{
			if (entry.Value == a_gift)
			{
				Gifts.Remove(entry.Key);
				return;
			}
		}
	}

	/// <summary>
	/// Records when a heart was sent. The next one can be sent HEART_SEND_FREQ hours later.
	/// </summary>
	public void UpdateSendHeart(int a_uuid)
	{
		GetSendData(a_uuid).LastHeartSendTime = System.DateTime.Now;
	}

	public PlayerSendData GetSendData(int a_uuid)
	{
		PlayerSendData data;
		if (!SendInfo.TryGetValue(a_uuid, out data))
		{
			data = new PlayerSendData { UUID = a_uuid, LastHeartSendTime = DateTimeUtil.UnixLocalTimeEpoch, LastFriendHelpRequestTime = DateTimeUtil.UnixLocalTimeEpoch };
			SendInfo.Add(a_uuid, data);
		}
		return data;
	}

	public NOTIFICATION_STATUS GetNewFriendNotifyStatus(int a_uuid)
	{
		return NotifiedFriends.Contains(a_uuid) ? NOTIFICATION_STATUS.NONE : NOTIFICATION_STATUS.NOTIFY;
	}

	public void NewFriendNotified(int a_uuid)
	{
		NotifiedFriends.Add(a_uuid);
	}

	public bool IsCompanionUnlock(int a_companionID)
	{
		return Companions.Contains(a_companionID);
	}

	/// <summary>
	/// Unlocks a partner at level 1. Nothing changes if it is already unlocked.
	/// </summary>
	public void UnlockCompanion(int a_companionID)
	{
		if (!IsCompanionUnlock(a_companionID))
		{
			Companions.Add(a_companionID);
			CompanionLevel[a_companionID] = 1;
		}
	}

	public int GetCompanionLevel(int a_companionID)
	{
		int level;
		return CompanionLevel.TryGetValue(a_companionID, out level) ? level : 1;
	}

	/// <summary>
	/// Sets a partner's level, kept between 1 and MAX_CHARA_LEVEL.
	/// </summary>
	public void SetCompanionLevel(int a_companionID, int a_level)
	{
		CompanionLevel[a_companionID] = System.Math.Clamp(a_level, 1, Constants.MAX_CHARA_LEVEL);
	}

	public void AddCompanionLevel(int a_companionID, int a_levels)
	{
		SetCompanionLevel(a_companionID, GetCompanionLevel(a_companionID) + a_levels);
	}

	public void ClearCompanionXP(int a_companionID)
	{
		CompanionXP[a_companionID] = 0;
	}

	/// <summary>
	/// Adds an accessory received as a gift. If it is a partner, that partner is unlocked too.
	/// </summary>
	public void AddAccessoryFromGift(AccessoryData a_data)
	{
		AddAccessory(a_data);
		if (a_data.AccessoryType == AccessoryData.ACCESSORY_TYPE.PARTNER && !IsCompanionUnlock(a_data.GetCompanionID()))
		{
			UnlockCompanion(a_data.GetCompanionID());
		}
	}

	public void AddAccessory(AccessoryData a_data)
	{
		if (!Data.Accessories.Contains(a_data.Index))
		{
			Data.Accessories.Add(a_data.Index);
		}
	}

	public void UnlockSkin(int a_skinID)
	{
		if (!Skins.Contains(a_skinID))
		{
			Skins.Add(a_skinID);
		}
	}

	/// <summary>
	/// Records a clear. For the same stage, the record with more stars is kept.
	/// </summary>
	public void AddStageClearData(PlayerClearData a_data)
	{
		PlayerClearData old = ClearData.Find(c => c.Series == a_data.Series && c.StageNo == a_data.StageNo && c.GetType() == a_data.GetType());
		if (old == null)
		{
			ClearData.Add(a_data);
			TotalStars += a_data.GotStars;
		}
		else if (old.GotStars < a_data.GotStars)
		{
			TotalStars += a_data.GotStars - old.GotStars;
			old.GotStars = a_data.GotStars;
		}
	}

	/// <summary>
	/// Moves the cleared stage up to one cleared with a friend's help. It never moves back.
	/// </summary>
	public void SetClearStageInfo(int a_stageNo)
	{
		ClearedStageNo = System.Math.Max(ClearedStageNo, a_stageNo);
	}

	public void SetUUID(int a_uuid)
	{
		UUID = a_uuid;
	}

	/// <summary>
	/// Returns the count of a consumable item. Only lives are counted; anything else is 0.
	/// </summary>
	public int GetItemCount(Def.ITEM_CATEGORY a_category, int a_itemID)
	{
		return a_category == Def.ITEM_CATEGORY.CONSUME && a_itemID == (int)Def.CONSUME_ID.HEART ? LifeCount : 0;
	}

	public void SetItemCount(Def.ITEM_CATEGORY a_category, int a_itemID, int a_count)
	{
		if (a_category == Def.ITEM_CATEGORY.CONSUME && a_itemID == (int)Def.CONSUME_ID.HEART)
		{
			LifeCount = a_count;
		}
	}

	public bool IsAccessoryUnlock(int a_index)
	{
		return Data.Accessories.Contains(a_index);
	}

	public void UnlockAccessory(int a_index)
	{
		if (!IsAccessoryUnlock(a_index))
		{
			Data.Accessories.Add(a_index);
		}
	}

	public void ResetAccessory(int a_index)
	{
		Data.Accessories.Remove(a_index);
	}

	public bool IsStoryCompleted(int a_storyID)
	{
		return CompletedStories.Contains(a_storyID);
	}

	public void StoryComplete(int a_storyID)
	{
		if (!IsStoryCompleted(a_storyID))
		{
			CompletedStories.Add(a_storyID);
		}
	}

	public void StoryLock(int a_storyID)
	{
		CompletedStories.Remove(a_storyID);
	}
}
