using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using System.Text.Json.Nodes;
using UnityEngine;

/// <summary>
/// The root of the game. There is only one in the scene, and it holds the state of the whole game.
/// On start it reads the save and master data, signs in to the server and fetches each profile.
/// </summary>
public class GameMain : SingletonMonoBehaviour<GameMain>
{
	/// <summary>
	/// The kinds of network error dialog.
	/// </summary>
	public enum ConnectErrorType
	{
		MAINTENANCE,
		RETRY_ONLY,
		CONNECT_TITLE,
	}

	/// <summary>
	/// The tabs of the gift dialog.
	/// </summary>
	public enum GiftUIMode
	{
		NONE,
		RECEIVE,
		SEND,
		RESCUE,
	}

	/// <summary>
	/// How many minutes to wait before fetching each kind of data from the server again.
	/// </summary>
	public static int GET_GIFT_FREQ = 10;
	public static int GET_FRIEND_FREQ = 60;
	public static int GET_APPLY_FREQ = 10;
	public static int GET_GAME_INFO_FREQ = Constants.GET_GAME_INFO_FREQ;
	public static int GET_SUPPORT_FREQ = 60;
	public static int GET_SUPPORTPURCHASE_FREQ = 60;
	public static int GET_SOCIAL_FREQ = 60;
	public static int GET_FRIEND_ICON_FREQ = 1440;
	public static int GET_ONE_ICON_FREQ = 1440;
	public static int GET_RANDOMUSER_FREQ = 60;

	// 誕生日の取得の結果
	public static bool mGetBirthdayCheckDone;
	public static bool mGetBirthdaySucceed;
	public static string mGetBirthdayValue;

	private static UIFont mFont;

	// 通信結果
	public static bool mUserAuthSucceed;
	public static bool mUserAuthCheckDone;
	public static bool mUserAuthTransferred;
	public static Server.ErrorCode mUserAuthErrorCode;
	public static bool mGetGemCountSucceed;
	public static bool mGetGemCountCheckDone;
	public static bool mSegmentProfileSucceed;
	public static bool mSegmentProfileCheckDone;
	public static Server.ErrorCode mSegmentProfileErrorCode;
	public static ServerIAP.BuyGemPlace mBuyGemPlace;

	public Player mPlayer = new Player();
	public GameProfile mGameProfile = new GameProfile();
	public Dictionary<int, ShopItemData> mShopItemData = new Dictionary<int, ShopItemData>();
	public List<BoosterData> mBoosterData = new List<BoosterData>();
	public Options mOptions = new Options();
	public EventProfile mEventProfile = new EventProfile();
	public EventData mEventData = new EventData();
	public List<CompanionData> mCompanionData = new List<CompanionData>();
	public List<AccessoryData> mAccessoryData = new List<AccessoryData>();
	public GrowupData mGrowupData = new GrowupData();
	public FBUserManager mFbUserMngGift = new FBUserManager();
	/// <summary>
	/// The tab the gift dialog opens first. It is set back to NONE once the dialog has opened.
	/// </summary>
	public GiftUIMode FirstGiftTab;
	/// <summary>
	/// True when accepting a friend request added a friend, so the friend list is fetched at once.
	/// </summary>
	public bool AddedNewFriend;
	/// <summary>
	/// The friend help request the player accepted, whose stage is to be played.
	/// </summary>
	public GiftItem mFriendHelpGift;
	public List<VisualCollectionData> mVisualCollectionData = new List<VisualCollectionData>();
	public List<StoryDemoData> mStoryDemoData = new List<StoryDemoData>();
	/// <summary>
	/// The root of the UI.
	/// </summary>
	public Transform mRoot;
	/// <summary>
	/// True while the player is on the event map.
	/// </summary>
	public bool mEventMode;
	/// <summary>
	/// The stage being played, or null when no puzzle is in progress.
	/// </summary>
	public SMStageData mCurrentStage;

	// デバッグメニューで決める、マップとパズルの動き（パズルはこの部分のコードには無く、これを読む）
	public bool AllStray;
	public bool mNextSeasonNotice;
	public bool mSelectSeries;
	public int mDebugForceStarNum;
	public int mDebugForceScore = -1;
	public bool mDebugSkillCharge;
	public bool mDebugForceWin;
	public bool mDebugForceLose;
	public bool mDebugColorModifyMode;
	public bool mDebugAutoPlayMode;
	public bool mDebugRepeatPlayMode;
	// エフェクトのテスト（dbgParent の下に、dbgEffectKey を dbgInterval 秒ごとに dbgMakeCount 個）
	public string dbgEffectKey;
	public float dbgInterval;
	public int dbgMakeCount;
	public GameObject dbgParent;

	/// <summary>
	/// True if the back key was pressed in this frame.
	/// </summary>
	public bool mBackKeyTrg;
	/// <summary>
	/// True if the purchase retry was started by the user.
	/// </summary>
	public bool ConnectRetryFlg;

	public GameProfile GameProfile
	{
		get { return mGameProfile; }
	}

	public SegmentProfile SegmentProfile { get; private set; } = new SegmentProfile();
	private DateTime mLastGetGameInfoTime = DateTime.MinValue;

	private string SavePath
	{
		get { return Path.Combine(Application.persistentDataPath, "player.json"); }
	}

	private string OptionsPath
	{
		get { return Path.Combine(Application.persistentDataPath, "options.json"); }
	}

	public void Awake()
	{
		gameObject.AddComponent<Network>();
		gameObject.AddComponent<LinkBannerManager>();
		if (File.Exists(OptionsPath))
		{
			mOptions = JsonSerializer.Deserialize<Options>(File.ReadAllText(OptionsPath), ResourceManager.JsonOptions);
		}
		if (File.Exists(SavePath))
		{
			mPlayer = JsonSerializer.Deserialize<Player>(File.ReadAllText(SavePath), ResourceManager.JsonOptions);
		}
		foreach (ShopItemData item in ResourceManager.LoadJson<List<ShopItemData>>("ShopItemData.json"))
		{
			mShopItemData[item.Index] = item;
		}
		mBoosterData = ResourceManager.LoadJson<List<BoosterData>>("BoosterData.json");
		mEventData = ResourceManager.LoadJson<EventData>("EventData.json");
		mCompanionData = ResourceManager.LoadJson<List<CompanionData>>("CompanionData.json");
		mAccessoryData = ResourceManager.LoadJson<List<AccessoryData>>("AccessoryData.json");
		mVisualCollectionData = ResourceManager.LoadJson<List<VisualCollectionData>>("VisualCollectionData.json");
		mStoryDemoData = ResourceManager.LoadJson<List<StoryDemoData>>("StoryDemoData.json");
		mGrowupData = ResourceManager.LoadJson<GrowupData>("GrowupData.json");
	}

	/// <summary>
	/// Signs in, then fetches the game and event settings, the shop lineup and the gems held.
	/// </summary>
	public IEnumerator Start()
	{
		mRoot = GameObject.Find("Camera").transform;
		Network_UserAuth();
		while (!mUserAuthCheckDone)
		{
			yield return 0;
		}
		Network.Post("GetGameProfile", null, delegate(int code, JsonNode answer) {
			if (code == 0)
			{
				mGameProfile = answer.Deserialize<GameProfile>(ResourceManager.JsonOptions);
			}
		});
		Network.Post("GetEventProfile", null, delegate(int code, JsonNode answer) {
			if (code == 0)
			{
				mEventProfile = answer.Deserialize<EventProfile>(ResourceManager.JsonOptions);
			}
		});
		Network_GetSegmentProfile();
		Network_GetGemCount();
	}

	/// <summary>
	/// Saves when the app quits.
	/// </summary>
	public void OnApplicationQuit()
	{
		Save();
	}

	public void Update()
	{
		mBackKeyTrg = Input.GetKeyDown(KeyCode.Escape);
		if (mUserAuthCheckDone && mUserAuthSucceed)
		{
			Network_GetMail();
		}
	}

	/// <summary>
	/// Fetches gifts, friends and friend requests from the server once each interval has passed
	/// since the last fetch. Friends are fetched at once when a friend has been added.
	/// </summary>
	private void Network_GetMail()
	{
		DateTime now = DateTime.Now;
		PlayerData data = mPlayer.Data;
		if ((now - data.LastGetGiftTime).TotalMinutes >= GET_GIFT_FREQ)
		{
			data.LastGetGiftTime = now;
			Network.Post("GetGift", null, AddRemoteGifts);
		}
		if ((now - data.LastGetApplyTime).TotalMinutes >= GET_APPLY_FREQ)
		{
			data.LastGetApplyTime = now;
			Network.Post("GetApply", null, AddRemoteGifts);
		}
		if (AddedNewFriend || (now - data.LastGetFriendTime).TotalMinutes >= GET_FRIEND_FREQ)
		{
			AddedNewFriend = false;
			data.LastGetFriendTime = now;
			Network.Post("GetFriend", null, delegate(int code, JsonNode answer) {
				if (code == 0)
				{
					mPlayer.Friends.Clear();
					foreach (MyFriendData friend in answer.Deserialize<List<MyFriendData>>(ResourceManager.JsonOptions))
					{
						mPlayer.Friends[friend.UUID] = new MyFriend { Data = friend };
					}
					Save();
				}
			});
		}
	}

	/// <summary>
	/// Puts the gifts from the server into the mailbox, keyed by the server's gift ID so none is
	/// added twice. A gift without a sender comes from the game's operators.
	/// </summary>
	private void AddRemoteGifts(int a_code, JsonNode a_answer)
	{
		if (a_code != 0)
		{
			return;
		}
		foreach (GiftItemData data in a_answer.Deserialize<List<GiftItemData>>(ResourceManager.JsonOptions))
		{
			if (data.RemoteTimeEpoch != 0)
			{
				data.CreateTime = data.GetRemoteTimeToLocal();
			}
			GiftItem gift = new GiftItem(data.FromID == 0 ? GiftMailType.SUPPORT : GiftMailType.REMOTE);
			gift.Data = data;
			mPlayer.Gifts["R" + data.RemoteID] = gift;
		}
		Save();
	}

	/// <summary>
	/// Returns a_mode if that tab has something not yet seen, otherwise NONE. The send tab counts
	/// when there is a friend a heart can be sent to.
	/// </summary>
	public GiftUIMode CheckShowGiftDialog(GiftUIMode a_mode)
	{
		if (a_mode == GiftUIMode.SEND)
		{
			return GetHeartSendableFriends().Count > 0 ? a_mode : GiftUIMode.NONE;
		}
		foreach (GiftItem gift in mPlayer.Gifts.Values)
		{
			if (gift.Modified && (a_mode == GiftUIMode.RESCUE ? CheckCorrectRescueGiftItem(gift) : CheckCorrectReceiveGiftItem(gift)))
			{
				return a_mode;
			}
		}
		return GiftUIMode.NONE;
	}

	/// <summary>
	/// Marks the gifts of the tab as seen. Saving is left to the caller.
	/// </summary>
	public void ClearModifiedGifts(GiftUIMode a_mode)
	{
		foreach (GiftItem gift in mPlayer.Gifts.Values)
		{
			if (a_mode == GiftUIMode.RESCUE ? CheckCorrectRescueGiftItem(gift) : CheckCorrectReceiveGiftItem(gift))
			{
				gift.Modified = false;
			}
		}
	}

	/// <summary>
	/// True for a gift the receive tab can show: not a request or a reply, and not expired.
	/// </summary>
	public bool CheckCorrectReceiveGiftItem(GiftItem a_gift)
	{
		switch (a_gift.GiftItemCategory)
		{
		case Def.ITEM_CATEGORY.FRIEND_REQ:
		case Def.ITEM_CATEGORY.ROADBLOCK_REQ:
		case Def.ITEM_CATEGORY.ROADBLOCK_RES:
		case Def.ITEM_CATEGORY.STAGEHELP_REQ:
			return false;
		}
		return Enum.IsDefined(a_gift.GiftItemCategory) && DateTimeUtil.GetDate(a_gift.Data.CreateTime).AddDays(Constants.GIFT_EXPIRED) > DateTime.Now;
	}

	/// <summary>
	/// True for a gift the rescue tab can show: a request. Friend requests only until they expire.
	/// </summary>
	public bool CheckCorrectRescueGiftItem(GiftItem a_gift)
	{
		switch (a_gift.GiftItemCategory)
		{
		case Def.ITEM_CATEGORY.FRIEND_REQ:
			return DateTimeUtil.BetweenDays0(a_gift.Data.CreateTime, DateTime.Now) < Constants.GIFT_EXPIRED_FRIEND_REQ_FREQ;
		case Def.ITEM_CATEGORY.ROADBLOCK_REQ:
		case Def.ITEM_CATEGORY.STAGEHELP_REQ:
			return true;
		}
		return false;
	}

	/// <summary>
	/// Returns the friends whose last heart was sent at least HEART_SEND_FREQ hours ago.
	/// </summary>
	public List<MyFriend> GetHeartSendableFriends()
	{
		List<MyFriend> friends = new List<MyFriend>();
		foreach (MyFriend friend in mPlayer.Friends.Values)
		{
			if ((DateTime.Now - mPlayer.GetSendData(friend.Data.UUID).LastHeartSendTime).TotalHours >= Constants.HEART_SEND_FREQ)
			{
				friends.Add(friend);
			}
		}
		return friends;
	}

	public AccessoryData GetAccessoryData(int a_index)
	{
		return mAccessoryData[a_index];
	}

	public List<AccessoryData> GetAccessoryByType(AccessoryData.ACCESSORY_TYPE a_type)
	{
		return mAccessoryData.FindAll(a => a.AccessoryType == a_type);
	}

	/// <summary>
	/// Returns the pieces of the wallpaper a_wallPaperIndex.
	/// </summary>
	public List<AccessoryData> GetWallPaperPieces(int a_wallPaperIndex)
	{
		return mAccessoryData.FindAll(a => a.AccessoryType == AccessoryData.ACCESSORY_TYPE.WALL_PAPER_PIECE && a.GetWallPaperIndex() == a_wallPaperIndex);
	}

	/// <summary>
	/// Returns the accessories given when the player reaches the road block at a_reachLevel.
	/// </summary>
	public List<AccessoryData> GetRoadBlockAccessory(int a_reachLevel)
	{
		return mAccessoryData.FindAll(a => a.RoadBlockLevel == a_reachLevel);
	}

	/// <summary>
	/// Returns the map data of a series.
	/// </summary>
	public static SMMapPageData GetSeriesMapPageData(Def.SERIES a_series)
	{
		return ResourceManager.LoadJson<Dictionary<Def.SERIES, SMMapPageData>>("MapPageData.json")[a_series];
	}

	/// <summary>
	/// Logs that boosters were obtained, together with the reason.
	/// </summary>
	public void GetBoost(int a_num, int a_price, int a_getwhy, int a_kind)
	{
		JALTAROLog.D(string.Format("GetBoost kind={0} num={1} why={2}", (Def.BOOSTER_KIND)a_kind, a_num, a_getwhy));
	}

	private void AddAchievement(string a_name)
	{
		SocialManager.Instance[SNS.GooglePlayGameServices].IncrementAchievement(a_name);
	}

	/// <summary>
	/// Hands a friend help request to the game, so that its stage is played.
	/// </summary>
	public void SetFriendHelp(GiftItem a_gift)
	{
		mFriendHelpGift = a_gift;
	}

	public void AchievementFriendHeart(int a_uuid)
	{
		AddAchievement("FriendHeart");
	}

	public void AchievementFriendRoadblock(int a_uuid)
	{
		AddAchievement("FriendRoadblock");
	}

	public void AchievementPartnerUnlock()
	{
		AddAchievement("PartnerUnlock");
	}

	public static void SafeDestroy(GameObject a_go)
	{
		if (a_go != null)
		{
			Destroy(a_go);
		}
	}

	/// <summary>
	/// Returns the shared font, creating it on first use.
	/// </summary>
	public static UIFont LoadFont()
	{
		if (mFont == null)
		{
			mFont = new UIFont();
		}
		return mFont;
	}

	/// <summary>
	/// Logs a sound effect or voice, as no sound is played here. Nothing is logged when SE is off.
	/// </summary>
	public void PlaySe(string a_key, int a_channel = -1)
	{
		if (mOptions.SEEnable)
		{
			JALTAROLog.D("PlaySe " + a_key);
		}
	}

	public void ToggleBGM()
	{
		mOptions.BGMEnable = !mOptions.BGMEnable;
	}

	public void ToggleSE()
	{
		mOptions.SEEnable = !mOptions.SEEnable;
	}

	public void ToggleComboCutIn()
	{
		mOptions.ComboCutIn = !mOptions.ComboCutIn;
	}

	public void ToggleNOTIFICATION()
	{
		mOptions.UseNotification = !mOptions.UseNotification;
	}

	/// <summary>
	/// True if the event is past its end time. An event not in the schedule also counts as over.
	/// </summary>
	public bool IsSeasonEventExpired(int a_eventID)
	{
		SeasonEventSettings setting = mEventProfile.SeasonEventList.Find(s => s.EventID == a_eventID);
		return setting == null || setting.EndTime < DateTimeOffset.UtcNow.ToUnixTimeSeconds();
	}

	/// <summary>
	/// Stores the SNS ID and name in the options. Returns true if they changed.
	/// </summary>
	public static bool UpdateOptions(BIJSNS a_sns, string a_id, string a_name)
	{
		Options options = Instance.mOptions;
		if (a_sns.Kind != SNS.Facebook || (options.FbID == a_id && options.FbName == a_name))
		{
			return false;
		}
		options.FbID = a_id;
		options.FbName = a_name;
		return true;
	}

	/// <summary>
	/// Writes the option settings.
	/// </summary>
	public void SaveOptions()
	{
		Directory.CreateDirectory(Application.persistentDataPath);
		File.WriteAllText(OptionsPath, JsonSerializer.Serialize(mOptions, ResourceManager.JsonOptions));
	}

	/// <summary>
	/// Writes the save data. Saves only go to the device, so the two flags make no difference.
	/// </summary>
	public void Save(bool a_force = false, bool a_immediately = false)
	{
		Directory.CreateDirectory(Application.persistentDataPath);
		File.WriteAllText(SavePath, JsonSerializer.Serialize(mPlayer, ResourceManager.JsonOptions));
	}

	/// <summary>
	/// Signs the user in. Returns true if the request was sent, or false if it was not, in which
	/// case the result already held is used.
	/// </summary>
	public bool Network_UserAuth()
	{
		mUserAuthCheckDone = false;
		return Network.Post("UserAuth", null, delegate(int code, JsonNode answer) {
			mUserAuthErrorCode = (Server.ErrorCode)code;
			mUserAuthSucceed = code == 0;
			if (mUserAuthSucceed)
			{
				mPlayer.UUID = SingletonMonoBehaviour<Network>.Instance.UUID = (int)answer["uuid"];
				mUserAuthTransferred = (bool)answer["transferred"];
			}
			mUserAuthCheckDone = true;
		});
	}

	/// <summary>
	/// Fetches the number of gems held and stores it in the player.
	/// </summary>
	public bool Network_GetGemCount()
	{
		mGetGemCountCheckDone = false;
		return Network.Post("GetGemCount", null, delegate(int code, JsonNode answer) {
			mGetGemCountSucceed = code == 0;
			if (mGetGemCountSucceed)
			{
				SetDollar(answer);
			}
			mGetGemCountCheckDone = true;
		});
	}

	/// <summary>
	/// Puts the balances in the server's answer (mc: paid, sc: free) into the player.
	/// </summary>
	public void SetDollar(JsonNode a_answer)
	{
		mPlayer.SetDollar((int)a_answer["mc"], true);
		mPlayer.SetDollar((int)a_answer["sc"], false);
	}

	/// <summary>
	/// Fetches the shop lineup. Until GET_GAME_INFO_FREQ minutes have passed since the last fetch,
	/// nothing is sent and the lineup already held is used (returns false).
	/// </summary>
	public bool Network_GetSegmentProfile()
	{
		if ((DateTime.Now - mLastGetGameInfoTime).TotalMinutes < GET_GAME_INFO_FREQ)
		{
			return false;
		}
		mSegmentProfileCheckDone = false;
		return Network.Post("GetSegmentProfile", null, delegate(int code, JsonNode answer) {
			mSegmentProfileErrorCode = (Server.ErrorCode)code;
			mSegmentProfileSucceed = code == 0;
			if (mSegmentProfileSucceed)
			{
				mLastGetGameInfoTime = DateTime.Now;
				SegmentProfile = answer.Deserialize<SegmentProfile>(ResourceManager.JsonOptions);
			}
			mSegmentProfileCheckDone = true;
		});
	}

	/// <summary>
	/// Shows a network error dialog. Retrying calls a_retry(a_state); giving up calls a_abandon.
	/// </summary>
	public void CreateConnectErrorDialog(ConnectErrorType a_type, int a_state, Action<int> a_retry, Action a_abandon)
	{
		bool maintenance = a_type == ConnectErrorType.MAINTENANCE;
		bool retryOnly = a_type == ConnectErrorType.RETRY_ONLY || a_abandon == null;
		ConfirmDialog dialog = Util.CreateGameObject("ConnectErrorDialog", GameObject.Find("Camera")).AddComponent<ConfirmDialog>();
		dialog.Init(Localization.Get(maintenance ? "Network_Maintenance_Title" : "Network_Error_Title"),
			Localization.Get(maintenance ? "Network_Maintenance_Desc" : retryOnly ? "Network_Retry_Desc" : "Network_Title_Desc"),
			retryOnly ? ConfirmDialog.CONFIRM_DIALOG_STYLE.OK_ONLY : ConfirmDialog.CONFIRM_DIALOG_STYLE.YES_NO, true);
		dialog.SetClosedCallback(delegate(ConfirmDialog.SELECT_ITEM item) {
			if (item == ConfirmDialog.SELECT_ITEM.YES)
			{
				a_retry(a_state);
			}
			else if (a_abandon != null)
			{
				a_abandon();
			}
		});
	}

	/// <summary>
	/// True while saving to the server. Saves only go to the device, so this is always false.
	/// </summary>
	public static bool IsServerSaving
	{
		get { return false; }
	}

	/// <summary>
	/// Quits the app.
	/// </summary>
	public static void ApplicationQuit()
	{
		Application.Quit();
	}

	/// <summary>
	/// Resets the save data. When a_complete is true, the options are reset as well.
	/// </summary>
	public void ResetPlayerData(bool a_complete)
	{
		mPlayer = new Player();
		if (a_complete)
		{
			mOptions = new Options();
			SaveOptions();
		}
		Save();
	}

	public static SMMapPageData GetCurrentMapPageData()
	{
		return GetSeriesMapPageData(Instance.mPlayer.Data.CurrentSeries);
	}

	public static SMMapPageData GetCurrentEventPageData()
	{
		return GetSeriesMapPageData(Def.SERIES.SM_EV);
	}

	/// <summary>
	/// Marks the stages of the current series after a_from up to a_to as cleared, and their sub
	/// stages too when a_includeSub is true.
	/// </summary>
	public static void DebugCheatStageClear(int a_from, int a_to, bool a_includeSub)
	{
		Player player = Instance.mPlayer;
		Def.SERIES series = player.Data.CurrentSeries;
		PlayerMapData map;
		player.Data.GetMapData(series, out map);
		int from;
		int to;
		int sub;
		Def.SplitStageNo(a_from, out from, out sub);
		Def.SplitStageNo(a_to, out to, out sub);
		for (int stage = from + 1; stage <= to; stage++)
		{
			for (int s = 0; s <= (a_includeSub ? 1 : 0); s++)
			{
				int stageNo = Def.GetStageNo(stage, s);
				map.StageStatus[stageNo] = Player.STAGE_STATUS.CLEAR;
				player.AddStageClearData(new PlayerClearData { StageNo = stageNo, Series = series, GotStars = 3 });
			}
		}
		map.PlayableMaxLevel = Def.GetStageNo(to + 1, 0);
		player.PlayableMaxLevel = map.PlayableMaxLevel;
		player.Data.SetMapData(series, map);
		Instance.Save();
	}

	/// <summary>
	/// Returns the accessories of the event a_eventID (none unless a_series is an event series).
	/// </summary>
	public List<AccessoryData> GetAccessoryBySeries(Def.SERIES a_series, int a_eventID)
	{
		return mAccessoryData.FindAll(a => Def.IsEventSeries(a_series) && a.EventID == a_eventID);
	}

	/// <summary>
	/// Passes the game settings' maintenance flag to the network, so that requests made during
	/// maintenance get the maintenance answer.
	/// </summary>
	public void Debug_MaintenanceMode()
	{
		JALTAROLog.I("MaintenanceMode: " + mGameProfile.IsMaintenanceMode);
		SingletonMonoBehaviour<Network>.Instance.Maintenance = mGameProfile.IsMaintenanceMode;
	}

	/// <summary>
	/// Fetches the birthday. The result is kept in mGetBirthdaySucceed and mGetBirthdayValue.
	/// </summary>
	public void Network_GetBirthday()
	{
		mGetBirthdayCheckDone = false;
		if (!Network.Post("GetBirthday", null, delegate(int code, JsonNode answer) {
			mGetBirthdaySucceed = code == 0;
			mGetBirthdayValue = code == 0 ? (string)answer["birthday"] : null;
			mGetBirthdayCheckDone = true;
		}))
		{
			mGetBirthdaySucceed = false;
			mGetBirthdayCheckDone = true;
		}
	}

	/// <summary>
	/// Stores the birthday (yyyyMMdd) on the server.
	/// </summary>
	public void Network_SetBirthday(string a_birthday)
	{
		Network.Post("SetBirthday", new JsonObject { ["birthday"] = a_birthday }, delegate(int code, JsonNode answer) {
			JALTAROLog.I("SetBirthday: " + code);
		});
	}

	/// <summary>
	/// Effect test: shows dbgMakeCount copies of dbgEffectKey under dbgParent, one every
	/// dbgInterval seconds.
	/// </summary>
	public void CreateInfinityEffects()
	{
		StartCoroutine(MakeEffects(dbgEffectKey));
	}

	/// <summary>
	/// Tests the score effect in the same way as CreateInfinityEffects.
	/// </summary>
	public void CreateInfinityScoreEffects()
	{
		StartCoroutine(MakeEffects("EFFECT_SCORE"));
	}

	private IEnumerator MakeEffects(string a_key)
	{
		GameObject parent = dbgParent;
		float interval = dbgInterval;
		int count = dbgMakeCount;
		for (int i = 0; i < count; i++)
		{
			UISsSprite effect = Util.CreateGameObject("DebugEffect" + i, parent).AddComponent<UISsSprite>();
			effect.Animation = ResourceManager.LoadSsAnimation(a_key).SsAnime;
			effect.Play();
			yield return new WaitForSeconds(interval);
		}
	}
}
