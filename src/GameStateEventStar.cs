/// <summary>
/// イベントの星マップの状態
/// </summary>
public class GameStateEventStar : GameState
{
	private int mMaxStars;
	private int mPlayerStars;
	private int[] mRoadBlockStars;

	public GameStateEventStar(int a_maxStars, int a_playerStars, int[] a_roadBlockStars)
	{
		mMaxStars = a_maxStars;
		mPlayerStars = a_playerStars;
		mRoadBlockStars = a_roadBlockStars;
	}

	public int GetMaxStars()
	{
		return mMaxStars;
	}

	/// <summary>
	/// プレイヤーの星（a_forced ならデバッグで決めた星の数を含める）
	/// </summary>
	public int GetPlayerStars(bool a_forced)
	{
		int forced = GameMain.Instance.mDebugForceStarNum;
		return a_forced && forced > mPlayerStars ? forced : mPlayerStars;
	}

	/// <summary>
	/// 次のロードブロックに要る星（無ければ 0）
	/// </summary>
	public int GetNextRoadBlockStars(out string a_onlyKey)
	{
		a_onlyKey = string.Empty;
		foreach (int stars in mRoadBlockStars)
		{
			if (stars > GetPlayerStars(true))
			{
				return stars;
			}
		}
		return 0;
	}
}
