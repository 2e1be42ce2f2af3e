/// <summary>
/// デバッグ端末とのセッション。Start でつなぎ、Update で進め、終わったら結果を持つ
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
