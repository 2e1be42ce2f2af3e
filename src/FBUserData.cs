/// <summary>
/// An SNS user's picture and its load state.
/// </summary>
public class FBUserData
{
	public enum STATE
	{
		DEFAULT,
		LOADING,
		SUCCESS,
		FAILURE,
	}

	public STATE State = STATE.DEFAULT;
	public UnityEngine.Texture2D Icon;
	public float LoadStartTime;
}
