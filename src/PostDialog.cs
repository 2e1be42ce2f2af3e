using UnityEngine;

/// <summary>
/// Posts to a social network. The stand-in for the network sends nothing.
/// </summary>
public class PostDialog : DialogBase
{
	// コールバック
	public delegate void OnDialogClosed();

	private OnDialogClosed mCallback;

	/// <summary>
	/// The Kind part of the text keys SNS_Kind_Title and SNS_Kind_Desc.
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
