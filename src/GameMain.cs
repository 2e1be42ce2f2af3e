using UnityEngine;

/// <summary>
/// ゲームのルート。シーンに一つだけ置かれ、ゲーム全体の状態を持つ。
/// </summary>
public class GameMain : SingletonMonoBehaviour<GameMain>
{
	private static UIFont mFont;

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
	/// SE・ボイスの再生（音は出ないので記録だけ）
	/// </summary>
	public void PlaySe(string a_key, int a_channel)
	{
		JALTAROLog.D("PlaySe " + a_key);
	}
}
