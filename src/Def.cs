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

	public static bool IsEventSeries(SERIES a_series)
	{
		return a_series == SERIES.SM_EV;
	}

	public static Color DEFAULT_MESSAGE_COLOR = new Color(0.35f, 0.2f, 0.1f, 1.0f);
}
