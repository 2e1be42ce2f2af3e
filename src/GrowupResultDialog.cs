using UnityEngine;

/// <summary>
/// パートナーを育てた結果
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

	private OnDialogClosed mCallback;

	public AccessoryData Data { get; private set; }
	public bool IsReplayStamp { get; private set; }

	public void Init(AccessoryData a_data, int a_partnerNo, bool a_pay, AccessoryData.ACCESSORY_TYPE a_type, bool a_isReplayStamp)
	{
		Data = a_data;
		IsReplayStamp = a_isReplayStamp;
	}

	public void Init(bool a_keep)
	{
	}

	public override void BuildDialog()
	{
		InitDialogFrame(DIALOG_SIZE.MEDIUM, DIALOG_STYLE.TITLED, Localization.Get("Growup_Result_Title"), true, 0, 0);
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
			mCallback(SELECT_ITEM.CLOSE);
		}
	}

	public void SetClosedCallback(OnDialogClosed callback)
	{
		mCallback = callback;
	}
}
