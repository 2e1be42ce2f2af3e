/// <summary>
/// The base class of a loaded resource.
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
