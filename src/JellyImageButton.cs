using UnityEngine;

/// <summary>
/// An image button that wobbles like jelly when pressed.
/// </summary>
public class JellyImageButton : MonoBehaviour
{
	/// <summary>
	/// Enables or disables the button. A disabled button does not react and its image turns grey.
	/// </summary>
	public void SetButtonEnable(bool a_enable)
	{
		GetComponent<UIButton>().isEnabled = a_enable;
		GetComponent<UISprite>().color = a_enable ? Color.white : Color.gray;
	}

	public bool IsEnable()
	{
		return GetComponent<UIButton>().isEnabled;
	}
}
