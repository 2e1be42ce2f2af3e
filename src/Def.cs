using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 定義
/// </summary>
public class Def
{
	/// <summary>
	/// ブースターの種類（BoosterData の index）
	/// </summary>
	public enum BOOSTER_KIND
	{
		NONE = 0,
		WAVE_BOMB,
		TAP_BOMB,
		RAINBOW,
		ADD_SCORE,
		SKILL_CHARGE,
		SELECT_ONE,
	}

	/// <summary>
	/// ダイアログの種類（開き方の設定）
	/// </summary>
	public enum DIALOG_PRODUCT
	{
		NORMAL,
		EVENT_DIALOG,
	}

	/// <summary>
	/// マップのシリーズ（SM_EV はイベント）
	/// </summary>
	public enum SERIES
	{
		SM_FIRST = 0,
		SM_SECOND,
		SM_THIRD,
		SM_EV,
	}

	/// <summary>
	/// シリーズのファイル名の接頭辞（無いシリーズは引くと例外）
	/// </summary>
	public static Dictionary<SERIES, string> SeriesPrefix = new Dictionary<SERIES, string>
	{
		{ SERIES.SM_FIRST, "first" },
		{ SERIES.SM_SECOND, "second" },
		{ SERIES.SM_THIRD, "third" },
		{ SERIES.SM_EV, "event" },
	};

	/// <summary>
	/// シリーズ名のローカライズキー
	/// </summary>
	public static Dictionary<SERIES, string> SeriesLanguage = new Dictionary<SERIES, string>
	{
		{ SERIES.SM_FIRST, "Series_First" },
		{ SERIES.SM_SECOND, "Series_Second" },
		{ SERIES.SM_THIRD, "Series_Third" },
		{ SERIES.SM_EV, "Series_Event" },
	};

	public static bool IsEventSeries(SERIES a_series)
	{
		return a_series == SERIES.SM_EV;
	}

	/// <summary>
	/// ギフト・アイテムの種類
	/// </summary>
	public enum ITEM_CATEGORY
	{
		CONSUME = 1,
		ACCESSORY,
		BOOSTER,
		FREE_BOOSTER,
		COMPANION,
		SKIN,
		FRIEND_REQ,
		FRIEND_RES,
		ROADBLOCK_REQ,
		ROADBLOCK_RES,
		STAGEHELP_REQ,
		STAGEHELP_RES,
		STAGE_OPEN,
		STAGE_OPEN_BUNDLE,
		PRESENT_BOOSTER,
		PRESENT_GOODJOB,
		PRESENT_HEART,
		RELEASE_TIMECHEAT,
	}

	/// <summary>
	/// 消費アイテムの種類（アクセサリのマスターデータの同じ番号の行が、その単位を持つ）
	/// </summary>
	public enum CONSUME_ID
	{
		HEART = 1,
		MAIN_CURRENCY,
		MAIN_CURRENCY_EX,
		SUB_CURRENCY,
		SUB_CURRENCY_EX,
		HEART_PIECE,
		GROWUP,
		GROWUP_PIECE,
		ROADBLOCK_KEY,
		ROADBLOCK_TICKET,
		GOODJOB,
		TROPHY,
		TOTAL_TROPHY,
		HEART_EX,
	}

	/// <summary>
	/// 消費アイテムの受け取り方（MESSAGE0 は加算、MESSAGE1 は値を置き換える）
	/// </summary>
	public enum CONSUME_KIND
	{
		MESSAGE0 = 0,
		MESSAGE1,
	}

	/// <summary>
	/// ステージ番号（サブステージ × 10000 + ステージ）を分ける
	/// </summary>
	public static void SplitStageNo(int a_stageNo, out int a_stage, out int a_sub)
	{
		a_stage = a_stageNo % 10000;
		a_sub = a_stageNo / 10000;
	}

	public static int GetStageNo(int a_stage, int a_sub)
	{
		return a_sub * 10000 + a_stage;
	}

	/// <summary>
	/// イベントのステージ番号（イベントID × 10000000 + コース × 100000 + ステージ番号）を分ける
	/// </summary>
	public static void SplitServerStageNo(int a_stageNo, out int a_eventID, out short a_course, out int a_stage, out int a_sub)
	{
		a_eventID = a_stageNo / 10000000;
		a_course = (short)(a_stageNo / 100000 % 100);
		SplitStageNo(a_stageNo % 100000, out a_stage, out a_sub);
	}

	/// <summary>
	/// パートナーが次のレベルに上がるのに要る経験値（レベル 1 から上限の一つ前まで）
	/// </summary>
	public static int[] CompanionXPTable = { 100, 200, 300, 400, 500, 600, 700, 800, 900 };

	/// <summary>
	/// パズルの調整値（デバッグメニューで変えられる）
	/// </summary>
	public static int[] TILE_GENERATE_RATIO = { 100, 100, 100, 100, 100, 100 };
	public static float GRAVITY = 2000.0f;
	public static float FALL_INIT_SPEED_RATIO = 0.3f;
	public static float SWAP_SPEED = 640.0f;
	public static float SWAPRET_SPEED = 640.0f;
	public static float GATHER_CHECK_WAIT_TIMER = 0.1f;
	public static float FALL_SPEED_MAX = -3000.0f;
	public static float BOMB_B_STAY_TIME = 1.0f;
	public static float WAVE_BOMB_SECOND_CROSS_TIME = 0.5f;
	public static float EXPLOSION_SCALE_RANDOM = 0.2f;
	public static float EXPLOSION_DELAY_RANDOM = 0.1f;

	public static Color DEFAULT_MESSAGE_COLOR = new Color(0.35f, 0.2f, 0.1f, 1.0f);
}
