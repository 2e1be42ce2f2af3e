using UnityEngine;

/// <summary>
/// 選んだパートナーを育てるかの確認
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

	public void Init(bool a_keep)
	{
	}

	public override void BuildDialog()
	{
		InitDialogFrame(DIALOG_SIZE.MEDIUM, DIALOG_STYLE.TITLED, Localization.Get("Growup_Confirm_Title"), true, 0, 0);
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
			mCallback(mSelectItem);
		}
	}

	public void SetClosedCallback(OnDialogClosed callback)
	{
		mCallback = callback;
	}
}
