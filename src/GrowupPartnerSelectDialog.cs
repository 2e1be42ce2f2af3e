using UnityEngine;

/// <summary>
/// 育てるパートナーを選ぶ
/// </summary>
public class GrowupPartnerSelectDialog : DialogBase
{
	// 選択肢
	public enum SELECT_ITEM
	{
		PARTNERSELECT,
		CANCEL,
	}

	// コールバック
	public delegate void OnDialogClosed(SELECT_ITEM i);

	private SELECT_ITEM mSelectItem = SELECT_ITEM.CANCEL;
	private OnDialogClosed mCallback;

	public int SelectedPartnerNo { get; private set; }
	public bool IsCloseButton { get; private set; }
	public AccessoryData Data { get; private set; }
	public AccessoryData.ACCESSORY_TYPE AccessoryType { get; private set; }

	public void Init(AccessoryData a_data, bool a_isCloseButton, AccessoryData.ACCESSORY_TYPE a_type)
	{
		Data = a_data;
		IsCloseButton = a_isCloseButton;
		AccessoryType = a_type;
	}

	public void Init(bool a_keep)
	{
	}

	public override void BuildDialog()
	{
		InitDialogFrame(DIALOG_SIZE.LARGE, DIALOG_STYLE.TITLED, Localization.Get("Growup_Select_Title"), true, 0, 0);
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
