/// <summary>
/// The game state of an event's star map.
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
	/// Returns the player's stars. When a_forced is true, a larger star count set for debugging wins.
	/// </summary>
	public int GetPlayerStars(bool a_forced)
	{
		int forced = GameMain.Instance.mDebugForceStarNum;
		return a_forced && forced > mPlayerStars ? forced : mPlayerStars;
	}

	/// <summary>
	/// Returns the stars needed for the next road block, or 0 when there is none left.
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
