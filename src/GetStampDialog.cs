/*
 * Shows the pieces just received and the pieces held, as growup or heart pieces depending on what
 * Init chose. The growup button appears only for growup pieces, and only when the player holds at
 * least the growup's piece count. Choosing it closes with GROWUP, and every other way of closing
 * reports CLOSE.
 */
using UnityEngine;

/// <summary>
/// The stamp card: the pieces just received and the pieces held. With enough growup pieces for one
/// growup, it can go on to the growup.
/// </summary>
public class GetStampDialog : DialogBase
{
	// 選択肢
	public enum SELECT_ITEM
	{
		CLOSE,
		GROWUP,
	}

	// コールバック
	public delegate void OnDialogClosed(SELECT_ITEM i);

	private int mGotNum;
	private bool mIsGrowupPiece;
	private SELECT_ITEM mSelectItem = SELECT_ITEM.CLOSE;
	private OnDialogClosed mCallback;

	/// <summary>
	/// When the card is opened again, a_data is null and a_num is 0.
	/// </summary>
	public void Init(AccessoryData a_data, int a_num, bool a_isNew, bool a_isReplay, bool a_isGrowupPiece, int a_depth)
	{
		mGotNum = a_num;
		mIsGrowupPiece = a_isGrowupPiece;
	}

	public override void BuildDialog()
	{
		InitDialogFrame(DIALOG_SIZE.MEDIUM, DIALOG_STYLE.TITLED, Localization.Get("Stamp_Title"), true, 0, 0);
		string pieceName = Localization.Get(mIsGrowupPiece ? "ConsumeItemDesc_GrowupPiece" : "ConsumeItemDesc_HeartPiece");
		int have = mIsGrowupPiece ? mGame.mPlayer.GrowUpPiece : mGame.mPlayer.HeartUpPiece;
		// A count of 0, as when the card is reopened, leaves out the Got line and shows only the
		// Have line.
		if (mGotNum > 0)
		{
			CreateDesc("Got", Util.MakeLText("Stamp_Got", pieceName, mGotNum), 80);
		}
		CreateDesc("Have", Util.MakeLText("Stamp_Have", pieceName, have), 20);
		// For example, with PieceNum 5, holding 5 or more pieces shows the button and holding 4
		// does not. Heart pieces never show it.
		if (mIsGrowupPiece && have >= mGame.mGrowupData.PieceNum)
		{
			UIButton button = Util.CreateJellyImageButton("ButtonGrowup", gameObject, ResourceManager.LoadImage("HUD").Image);
			Util.SetImageButtonInfo(button, "LC_button_growup", "LC_button_growup", "LC_button_growup", mBaseDepth + 3, new Vector3(0, -90, 0), Vector3.one);
			Util.AddImageButtonMessage(button, this, "OnGrowupPushed", UIButtonMessage.Trigger.OnClick);
		}
		CreateCancelButton("OnClosePushed");
	}

	private void CreateDesc(string a_name, string a_text, float a_y)
	{
		UILabel label = Util.CreateLabel(a_name, gameObject, GameMain.LoadFont());
		Util.SetLabelInfo(label, a_text, mBaseDepth + 2, new Vector3(0, a_y, 0), 24, 0, 0, UIWidget.Pivot.Center);
		SetDialogLabelEffect2(label);
	}

	public void OnGrowupPushed(GameObject go)
	{
		if (GetBusy())
			return;
		mGame.PlaySe("SE_POSITIVE", -1);
		// GROWUP is recorded only here. In every other case mSelectItem keeps its CLOSE default.
		mSelectItem = SELECT_ITEM.GROWUP;
		Close();
	}

	public void OnClosePushed(GameObject go)
	{
		if (GetBusy())
			return;
		mGame.PlaySe("SE_NEGATIVE", -1);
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
			mCallback(mSelectItem);
		}
		Destroy(gameObject);
	}

	public void SetClosedCallback(OnDialogClosed callback)
	{
		mCallback = callback;
	}
}
