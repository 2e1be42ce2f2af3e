/*
 * Asks whether to raise the chosen partner by one level, showing the partner's name, its current
 * and next level, and the pieces this costs. Yes, Back and the frame's cancel button all go
 * through Select, which records the choice and closes. The callback gets that choice when the
 * close finishes. The public properties keep what Init was given, so the caller can read them back
 * from the dialog.
 */
using UnityEngine;

/// <summary>
/// Asks whether to grow the chosen partner, with yes, cancel and back-to-list choices.
/// </summary>
public class GrowupPartnerConfirmDialog : DialogBase
{
	// 選択肢
	public enum SELECT_ITEM
	{
		YES,
		CANCEL,
		BACK,
	}

	// コールバック
	public delegate void OnDialogClosed(SELECT_ITEM i);

	private SELECT_ITEM mSelectItem = SELECT_ITEM.CANCEL;
	private OnDialogClosed mCallback;

	public int SelectedPartnerNo { get; private set; }
	public bool IsReplayStamp { get; private set; }
	public AccessoryData Data { get; private set; }
	public AccessoryData.ACCESSORY_TYPE AccessoryType { get; private set; }

	public void Init(AccessoryData a_data, int a_partnerNo, bool a_isReplayStamp, AccessoryData.ACCESSORY_TYPE a_type)
	{
		Data = a_data;
		SelectedPartnerNo = a_partnerNo;
		IsReplayStamp = a_isReplayStamp;
		AccessoryType = a_type;
	}

	/// <summary>
	/// Clears the chosen partner and sets the replay stamp flag. Data and AccessoryType are kept.
	/// </summary>
	public void Init(bool a_isReplayStamp)
	{
		SelectedPartnerNo = -1;
		IsReplayStamp = a_isReplayStamp;
	}

	public override void BuildDialog()
	{
		JALTAROImage atlas = ResourceManager.LoadImage("HUD").Image;
		InitDialogFrame(DIALOG_SIZE.MEDIUM, DIALOG_STYLE.TITLED, Localization.Get("Growup_Confirm_Title"), true, 0, 0);
		// The label shows the level and the level plus one. For example, a partner at level 3
		// reads 3 to 4.
		int level = mGame.mPlayer.GetCompanionLevel(SelectedPartnerNo);
		UILabel label = Util.CreateLabel("Desc", gameObject, GameMain.LoadFont());
		Util.SetLabelInfo(label, Util.MakeLText("Growup_Confirm_Desc", Localization.Get(mGame.mCompanionData[SelectedPartnerNo].name), level, level + 1, mGame.mGrowupData.PieceNum), mBaseDepth + 2, new Vector3(0, 30, 0), 24, 0, 0, UIWidget.Pivot.Center);
		SetDialogLabelEffect2(label);
		// Yes sits 100 to the left of centre and Back 100 to the right, both at y -90. Cancel is
		// the frame's own button.
		CreateButton(atlas, "ButtonYes", "LC_button_yes", -100, "OnYesPushed");
		CreateButton(atlas, "ButtonBack", "LC_button_back", 100, "OnBackPushed");
		CreateCancelButton("OnCancelPushed");
	}

	private void CreateButton(JALTAROImage a_atlas, string a_name, string a_image, float a_x, string a_callback)
	{
		UIButton button = Util.CreateJellyImageButton(a_name, gameObject, a_atlas);
		Util.SetImageButtonInfo(button, a_image, a_image, a_image, mBaseDepth + 3, new Vector3(a_x, -90, 0), Vector3.one);
		Util.AddImageButtonMessage(button, this, a_callback, UIButtonMessage.Trigger.OnClick);
	}

	public void OnYesPushed(GameObject go)
	{
		Select(SELECT_ITEM.YES);
	}

	public void OnBackPushed(GameObject go)
	{
		Select(SELECT_ITEM.BACK);
	}

	public void OnCancelPushed(GameObject go)
	{
		Select(SELECT_ITEM.CANCEL);
	}

	private void Select(SELECT_ITEM a_item)
	{
		if (GetBusy())
			return;
		// Only YES plays the positive sound. Back and Cancel play the negative one.
		mGame.PlaySe(a_item == SELECT_ITEM.YES ? "SE_POSITIVE" : "SE_NEGATIVE", -1);
		mSelectItem = a_item;
		Close();
	}

	/// <summary>
	/// The back key acts like the back button and returns to the list.
	/// </summary>
	public override void OnBackKeyPress()
	{
		OnBackPushed(null);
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
