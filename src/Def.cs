using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Game-wide definitions: item and booster kinds, map series, stage numbers and puzzle tuning.
/// </summary>
public class Def
{
	/// <summary>
	/// The booster kinds; each value is the booster's index in BoosterData.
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
	/// The dialog kinds, which choose how a dialog is opened.
	/// </summary>
	public enum DIALOG_PRODUCT
	{
		NORMAL,
		EVENT_DIALOG,
	}

	/// <summary>
	/// The map series. SM_EV is the event series.
	/// </summary>
	public enum SERIES
	{
		SM_FIRST = 0,
		SM_SECOND,
		SM_THIRD,
		SM_EV,
	}

	/// <summary>
	/// The file name prefix of each series. Looking up a series that is not listed throws.
	/// </summary>
	public static Dictionary<SERIES, string> SeriesPrefix = new Dictionary<SERIES, string>
	{
		{ SERIES.SM_FIRST, "first" },
		{ SERIES.SM_SECOND, "second" },
		{ SERIES.SM_THIRD, "third" },
		{ SERIES.SM_EV, "event" },
	};

	/// <summary>
	/// The localization key of each series name.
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
	/// The kinds of gifts and items.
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
	/// The consumable item kinds. The row with the same number in the accessory master data holds
	/// the item's unit.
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
	/// How a consumable is received: MESSAGE0 adds to the amount, MESSAGE1 replaces the value.
	/// </summary>
	public enum CONSUME_KIND
	{
		MESSAGE0 = 0,
		MESSAGE1,
	}

	/// <summary>
	/// Splits a stage number (sub stage * 10000 + stage) into the stage and the sub stage.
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
	/// Splits an event stage number (event ID * 10000000 + course * 100000 + stage number) into
	/// the event ID, the course, the stage and the sub stage.
	/// </summary>
	public static void SplitServerStageNo(int a_stageNo, out int a_eventID, out short a_course, out int a_stage, out int a_sub)
	{
		a_eventID = a_stageNo / 10000000;
		a_course = (short)(a_stageNo / 100000 % 100);
		SplitStageNo(a_stageNo % 100000, out a_stage, out a_sub);
	}

	/// <summary>
	/// The XP a partner needs for the next level, from level 1 up to the level before the cap.
	/// </summary>
	public static int[] CompanionXPTable = { 100, 200, 300, 400, 500, 600, 700, 800, 900 };

	/// <summary>
	/// Puzzle tuning values; the debug menu can change them.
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
