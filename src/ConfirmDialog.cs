/*
 * Shows a message whose style picks the buttons: OK, Yes and No, Close, or only the frame's cancel
 * button. OK and Yes record YES, and every other button records NO. The choice reaches the closed
 * callback once the close finishes. Init must run before BuildDialog, which reads the stored
 * title, text and style.
 */
using UnityEngine;

/// <summary>
/// A confirm dialog. It shows a title, a text and the buttons that its style calls for.
/// </summary>
public class ConfirmDialog : DialogBase
{
	public enum CONFIRM_DIALOG_STYLE
	{
		OK_ONLY,
		YES_NO,
		CLOSE_ONLY,
		CLOSEBUTTON,
	}

	// 選択肢
	public enum SELECT_ITEM
	{
		YES,
		NO,
	}

	// コールバック
	public delegate void OnDialogClosed(SELECT_ITEM i);

	private string mTitle;
	private string mDesc;
	private CONFIRM_DIALOG_STYLE mStyle;
	private SELECT_ITEM mSelectItem = SELECT_ITEM.NO;
	private OnDialogClosed mCallback;

	public void Init(string a_title, string a_desc, CONFIRM_DIALOG_STYLE a_style, bool a_openSe = true)
	{
		mTitle = a_title;
		mDesc = a_desc;
		mStyle = a_style;
		SetOpenSeEnable(a_openSe);
	}

	public override void BuildDialog()
	{
		JALTAROImage atlas = ResourceManager.LoadImage("HUD").Image;
		InitDialogFrame(DIALOG_SIZE.SMALL, DIALOG_STYLE.TITLED, mTitle, true, 0, 0);
		UILabel label = Util.CreateLabel("Desc", gameObject, GameMain.LoadFont());
		Util.SetLabelInfo(label, mDesc, mBaseDepth + 2, new Vector3(0, 30, 0), 24, 0, 0, UIWidget.Pivot.Center);
		SetDialogLabelEffect2(label);

		switch (mStyle)
		{
		case CONFIRM_DIALOG_STYLE.OK_ONLY:
			// A single button is centred. Yes and No sit 100 to the left and right, and all of
			// them are at y -90.
			CreateButton(atlas, "ButtonOK", "LC_button_ok", 0, "OnPositivePushed");
			break;
		case CONFIRM_DIALOG_STYLE.YES_NO:
			CreateButton(atlas, "ButtonYes", "LC_button_yes", -100, "OnPositivePushed");
			CreateButton(atlas, "ButtonNo", "LC_button_no", 100, "OnNegativePushed");
			break;
		case CONFIRM_DIALOG_STYLE.CLOSE_ONLY:
			CreateButton(atlas, "ButtonClose", "LC_button_close", 0, "OnNegativePushed");
			break;
		case CONFIRM_DIALOG_STYLE.CLOSEBUTTON:
			// CLOSEBUTTON uses the frame's cancel button, wired to the negative handler, instead
			// of a button of its own.
			CreateCancelButton("OnNegativePushed");
			break;
		}
	}

	private void CreateButton(JALTAROImage a_atlas, string a_name, string a_image, float a_x, string a_callback)
	{
		UIButton button = Util.CreateJellyImageButton(a_name, gameObject, a_atlas);
		Util.SetImageButtonInfo(button, a_image, a_image, a_image, mBaseDepth + 3, new Vector3(a_x, -90, 0), Vector3.one);
		Util.AddImageButtonMessage(button, this, a_callback, UIButtonMessage.Trigger.OnClick);
	}

	public void OnPositivePushed(GameObject go)
	{
		// A tap while GetBusy is true is dropped without a sound and without changing the choice.
		if (GetBusy())
			return;
		mGame.PlaySe("SE_POSITIVE", -1);
		mSelectItem = SELECT_ITEM.YES;
		Close();
	}

	public void OnNegativePushed(GameObject go)
	{
		if (GetBusy())
			return;
		mGame.PlaySe("SE_NEGATIVE", -1);
		mSelectItem = SELECT_ITEM.NO;
		Close();
	}

	/// <summary>
	/// The back key answers OK in an OK-only dialog and No in every other style.
	/// </summary>
	public override void OnBackKeyPress()
	{
		if (mStyle == CONFIRM_DIALOG_STYLE.OK_ONLY)
		{
			OnPositivePushed(null);
		}
		else
		{
			OnNegativePushed(null);
		}
	}

	public override void OnCloseFinished()
	{
		if (mCallback != null)
		{
			// The callback gets the last recorded choice, and then the object is queued for
			// destruction.
			mCallback(mSelectItem);
		}
		Destroy(gameObject);
	}

	public void SetClosedCallback(OnDialogClosed callback)
	{
		mCallback = callback;
	}
}
