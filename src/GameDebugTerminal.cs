/// <summary>
/// A session with the debug terminal. Start connects, Update advances it, and once it finishes it
/// holds the result.
/// </summary>
public class GameDebugTerminal
{
	private DebugTerminalHost mHost = new DebugTerminalHost();
	private bool mFinished;

	public bool Start()
	{
		return mHost.Connect();
	}

	public void Update()
	{
		if (!mFinished)
		{
			mFinished = mHost.Step();
		}
	}

	public bool IsFinished()
	{
		return mFinished;
	}

	public bool SuccessFlg()
	{
		return mFinished && mHost.Succeeded;
	}
}
