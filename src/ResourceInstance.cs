/// <summary>
/// 読み込んだリソースの基底
/// </summary>
public class ResourceInstance
{
	public enum LOADSTATE
	{
		INIT,
		LOADING,
		DONE,
	}

	public LOADSTATE LoadState = LOADSTATE.INIT;
}
