/*
 * Shows a partner's new level after a growup. The Init with a partner does the growup itself,
 * before anything is built. It takes the growup's piece count from the player, adds one level and
 * saves, so every call pays again. Every close reports CLOSE.
 */
using UnityEngine;

/// <summary>
/// The result of raising a partner. Init with a partner pays the growup pieces, raises the
/// partner's level by one and saves.
/// </summary>
public class GrowupResultDialog : DialogBase
{
	// 選択肢
	public enum SELECT_ITEM
	{
		CLOSE,
	}

	// コールバック
	public delegate void OnDialogClosed(SELECT_ITEM i);

	private int mPartnerNo;
	private OnDialogClosed mCallback;

	public AccessoryData Data { get; private set; }
	public bool IsReplayStamp { get; private set; }

	public void Init(AccessoryData a_data, int a_partnerNo, bool a_pay, AccessoryData.ACCESSORY_TYPE a_type, bool a_isReplayStamp)
	{
		Data = a_data;
		mPartnerNo = a_partnerNo;
		IsReplayStamp = a_isReplayStamp;
		mGame.mPlayer.SubGrowupPiece(mGame.mGrowupData.PieceNum);
		mGame.mPlayer.AddCompanionLevel(a_partnerNo, 1);
		mGame.Save();
	}

	public void Init(bool a_isReplayStamp)
	{
		IsReplayStamp = a_isReplayStamp;
	}

	public override void BuildDialog()
	{
		InitDialogFrame(DIALOG_SIZE.MEDIUM, DIALOG_STYLE.TITLED, Localization.Get("Growup_Result_Title"), true, 0, 0);
		UILabel label = Util.CreateLabel("Desc", gameObject, GameMain.LoadFont());
		// The level is read back after AddCompanionLevel, so a partner raised from 3 shows 4.
		Util.SetLabelInfo(label, Util.MakeLText("Growup_Result_Desc", Localization.Get(mGame.mCompanionData[mPartnerNo].name), mGame.mPlayer.GetCompanionLevel(mPartnerNo)), mBaseDepth + 2, new Vector3(0, 30, 0), 24, 0, 0, UIWidget.Pivot.Center);
		SetDialogLabelEffect2(label);
		CreateCancelButton("OnClosePushed");
	}

	public void OnClosePushed(GameObject go)
	{
		if (GetBusy())
			return;
		// Closing plays the positive sound, not the negative one the other dialogs use for
		// closing.
		mGame.PlaySe("SE_POSITIVE", -1);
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

	public void SetClosedCallback(OnDialogClosed callback)
	{
		mCallback = callback;
	}
}
