using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using System.Text.Json.Nodes;
using UnityEngine;

/// <summary>
/// ゲームのルート。シーンに一つだけ置かれ、ゲーム全体の状態を持つ。
/// 起動時にセーブとマスターデータを読み、サーバーにサインインして各プロフィールを取ってくる。
/// </summary>
public class GameMain : SingletonMonoBehaviour<GameMain>
{
	/// <summary>
	/// 通信エラーダイアログの種類
	/// </summary>
	public enum ConnectErrorType
	{
		MAINTENANCE,
		RETRY_ONLY,
		CONNECT_TITLE,
	}

	private static UIFont mFont;

	// 通信結果
	public static bool mUserAuthSucceed;
	public static bool mUserAuthCheckDone;
	public static bool mUserAuthTransfered;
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

	/// <summary>
	/// このフレームにバックキーが押されたか
	/// </summary>
	public bool mBackKeyTrg;
	/// <summary>
	/// 購入のリトライがユーザーによるものか
	/// </summary>
	public bool ConnectRetryFlg;

	public GameProfile GameProfile
	{
		get { return mGameProfile; }
	}

	public SegmentProfile SegmentProfile { get; private set; } = new SegmentProfile();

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
	}

	/// <summary>
	/// サインインして、ゲームの設定・品ぞろえ・所持ジェムを取ってくる
	/// </summary>
	public IEnumerator Start()
	{
		Network_UserAuth();
		while (!mUserAuthCheckDone)
		{
			yield return 0;
		}
		Network.Post("GetGameProfile", null, (code, answer) => {
			if (code == 0)
			{
				mGameProfile = answer.Deserialize<GameProfile>(ResourceManager.JsonOptions);
			}
		});
		Network.Post("GetEventProfile", null, (code, answer) => {
			if (code == 0)
			{
				mEventProfile = answer.Deserialize<EventProfile>(ResourceManager.JsonOptions);
			}
		});
		Network_GetSegmentProfile();
		Network_GetGemCount();
	}

	public void Update()
	{
		mBackKeyTrg = Input.GetKeyDown(KeyCode.Escape);
	}

	/// <summary>
	/// 共通フォント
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
	/// SE・ボイスの再生（音は出ないので記録だけ）。SE が OFF の時は鳴らさない
	/// </summary>
	public void PlaySe(string a_key, int a_channel)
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
	/// イベントが終了時刻を過ぎたか（日程に無いイベントも終わったものとする）
	/// </summary>
	public bool IsSeasonEventExpired(int a_eventID)
	{
		SeasonEventSettings setting = mEventProfile.SeasonEventList.Find(s => s.EventID == a_eventID);
		return setting == null || setting.EndTime < DateTimeOffset.UtcNow.ToUnixTimeSeconds();
	}

	/// <summary>
	/// オプション設定を書く
	/// </summary>
	public void SaveOptions()
	{
		Directory.CreateDirectory(Application.persistentDataPath);
		File.WriteAllText(OptionsPath, JsonSerializer.Serialize(mOptions, ResourceManager.JsonOptions));
	}

	/// <summary>
	/// セーブデータを書く
	/// </summary>
	public void Save()
	{
		Directory.CreateDirectory(Application.persistentDataPath);
		File.WriteAllText(SavePath, JsonSerializer.Serialize(mPlayer, ResourceManager.JsonOptions));
	}

	/// <summary>
	/// ユーザー認証。要求を送った時は true、送らなかった時は false（保持している結果を使う）
	/// </summary>
	public bool Network_UserAuth()
	{
		mUserAuthCheckDone = false;
		return Network.Post("UserAuth", null, (code, answer) => {
			mUserAuthErrorCode = (Server.ErrorCode)code;
			mUserAuthSucceed = code == 0;
			if (mUserAuthSucceed)
			{
				SingletonMonoBehaviour<Network>.Instance.UUID = (int)answer["uuid"];
				mUserAuthTransfered = (bool)answer["transferred"];
			}
			mUserAuthCheckDone = true;
		});
	}

	/// <summary>
	/// 所持ジェムの取得
	/// </summary>
	public bool Network_GetGemCount()
	{
		mGetGemCountCheckDone = false;
		return Network.Post("GetGemCount", null, (code, answer) => {
			mGetGemCountSucceed = code == 0;
			if (mGetGemCountSucceed)
			{
				SetDollar(answer);
			}
			mGetGemCountCheckDone = true;
		});
	}

	/// <summary>
	/// サーバーの応答の残高（mc: 有償、sc: 無償）をプレイヤーに入れる
	/// </summary>
	public void SetDollar(JsonNode a_answer)
	{
		mPlayer.SetDollar((int)a_answer["mc"], true);
		mPlayer.SetDollar((int)a_answer["sc"], false);
	}

	/// <summary>
	/// ショップの品ぞろえの取得
	/// </summary>
	public bool Network_GetSegmentProfile()
	{
		mSegmentProfileCheckDone = false;
		return Network.Post("GetSegmentProfile", null, (code, answer) => {
			mSegmentProfileErrorCode = (Server.ErrorCode)code;
			mSegmentProfileSucceed = code == 0;
			if (mSegmentProfileSucceed)
			{
				SegmentProfile = answer.Deserialize<SegmentProfile>(ResourceManager.JsonOptions);
			}
			mSegmentProfileCheckDone = true;
		});
	}

	/// <summary>
	/// 通信エラーのダイアログ。リトライで a_retry(a_state)、あきらめると a_abandon を呼ぶ
	/// </summary>
	public void CreateConnectErrorDialog(ConnectErrorType a_type, int a_state, Action<int> a_retry, Action a_abandon)
	{
		bool maintenance = a_type == ConnectErrorType.MAINTENANCE;
		bool retryOnly = a_type == ConnectErrorType.RETRY_ONLY || a_abandon == null;
		ConfirmDialog dialog = Util.CreateGameObject("ConnectErrorDialog", GameObject.Find("Camera")).AddComponent<ConfirmDialog>();
		dialog.Init(Localization.Get(maintenance ? "Network_Maintenance_Title" : "Network_Error_Title"),
			Localization.Get(maintenance ? "Network_Maintenance_Desc" : retryOnly ? "Network_Retry_Desc" : "Network_Title_Desc"),
			retryOnly ? ConfirmDialog.CONFIRM_DIALOG_STYLE.OK_ONLY : ConfirmDialog.CONFIRM_DIALOG_STYLE.YES_NO, true);
		dialog.SetClosedCallback(item => {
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
}
