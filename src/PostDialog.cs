using UnityEngine;

/// <summary>
/// SNS への投稿（SNS の代わりは何も送らない）
/// </summary>
public class PostDialog : DialogBase
{
	// コールバック
	public delegate void OnDialogClosed();

	private OnDialogClosed mCallback;

	/// <summary>
	/// 文のキー（SNS_Kind_Title, SNS_Kind_Desc）
	/// </summary>
	protected virtual string Kind
	{
		get { return "Post"; }
	}

	public override void BuildDialog()
	{
		InitDialogFrame(DIALOG_SIZE.MEDIUM, DIALOG_STYLE.TITLED, Localization.Get("SNS_" + Kind + "_Title"));
		UILabel label = Util.CreateLabel("Desc", gameObject, GameMain.LoadFont());
		Util.SetLabelInfo(label, Localization.Get("SNS_" + Kind + "_Desc"), mBaseDepth + 2, Vector3.zero, 24, 0, 0, UIWidget.Pivot.Center);
		CreateCancelButton("OnClosePushed");
	}

	public void OnClosePushed(GameObject go)
	{
		if (GetBusy())
			return;
		Close();
	}

	public override void OnBackKeyPress()
	{
		OnClosePushed(null);
	}

	public override void OnCloseFinished()
	{
		if (mCallback != null)
		{
			mCallback();
		}
	}

	public void SetClosedCallback(OnDialogClosed callback)
	{
		mCallback = callback;
	}
}
