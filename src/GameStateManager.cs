using UnityEngine;

/// <summary>
/// Switches between the game's states (screens).
/// </summary>
public class GameStateManager : MonoBehaviour
{
	public enum GAME_STATE
	{
		TITLE,
		MAP,
		DEBUG,
	}

	public GAME_STATE CurrentState = GAME_STATE.MAP;
	private GAME_STATE mNextState;
	private bool mHasNext;

	/// <summary>
	/// Switches to that state on the next frame.
	/// </summary>
	public void SetNextGameState(GAME_STATE a_state, bool a_fade)
	{
		mNextState = a_state;
		mHasNext = true;
	}

	void Update()
	{
		if (mHasNext)
		{
			mHasNext = false;
			CurrentState = mNextState;
			JALTAROLog.I("GameState: " + CurrentState);
		}
	}
}
