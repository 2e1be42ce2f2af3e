/*
 * Shows one document chosen by mode, and builds the title and text keys from the mode's name. For
 * example, MODE.PRIVACY reads EULA_Title_PRIVACY and EULA_Text_PRIVACY. The cancel button and the
 * back key both close the dialog, and the callback always receives CLOSE.
 */
using UnityEngine;

/// <summary>
/// Shows the terms of use or another such document.
/// </summary>
public class EULADialog : DialogBase
{
	// 表示する文書
	public enum MODE
	{
		EULA,
		PRIVACY,
		ASCT,
	}

	// 選択肢
	public enum SELECT_ITEM
	{
		CLOSE,
	}

	// コールバック
	public delegate void OnDialogClosed(SELECT_ITEM i);

	private MODE mMode;
	private OnDialogClosed mCallback;

	public void Init(MODE a_mode)
	{
		mMode = a_mode;
	}

	public override void BuildDialog()
	{
		InitDialogFrame(DIALOG_SIZE.LARGE, DIALOG_STYLE.TITLED, Localization.Get("EULA_Title_" + mMode), true, 0, 0);
		UILabel label = Util.CreateLabel("Text", gameObject, GameMain.LoadFont());
		Util.SetLabelInfo(label, Localization.Get("EULA_Text_" + mMode), mBaseDepth + 2, Vector3.zero, 22, 0, 0, UIWidget.Pivot.Center);
		CreateCancelButton("OnClosePushed");
	}

	public void OnClosePushed(GameObject go)
	{
		// Unlike the other dialogs, closing here plays no sound.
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
			mCallback(SELECT_ITEM.CLOSE);
		}
		Destroy(gameObject);
	}

	public void SetCallback(OnDialogClosed callback)
	{
		mCallback = callback;
	}
}
