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

	public static Color DEFAULT_MESSAGE_COLOR = new Color(0.35f, 0.2f, 0.1f, 1.0f);
}
