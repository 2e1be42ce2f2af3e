using UnityEngine;

/// <summary>
/// スタンプカード（もらったピースと持っているピース）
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

	private AccessoryData mData;
	private int mNum;
	private bool mGrowupPiece;
	private SELECT_ITEM mSelectItem = SELECT_ITEM.CLOSE;
	private OnDialogClosed mCallback;

	public void Init(AccessoryData a_data, int a_num, bool a_isNew, bool a_isReplay, bool a_growupPiece, int a_depth)
	{
		mData = a_data;
		mNum = a_num;
		mGrowupPiece = a_growupPiece;
	}

	public override void BuildDialog()
	{
		InitDialogFrame(DIALOG_SIZE.MEDIUM, DIALOG_STYLE.TITLED, Localization.Get("Stamp_Title"), true, 0, 0);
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
