using UnityEngine;

/// <summary>
/// 押すとぷるんと動く画像ボタン
/// </summary>
public class JellyImageButton : MonoBehaviour
{
	/// <summary>
	/// 押せなくする時はボタンを止め、絵を灰色にする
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
