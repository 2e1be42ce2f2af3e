using UnityEngine;

/// <summary>
/// Lets the player pick a partner to grow from a list of owned partners and their levels.
/// Partners already at the maximum level cannot be picked.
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

	public int SelectedPartnerNo { get; private set; } = -1;
	public bool IsCloseButton { get; private set; }
	public AccessoryData Data { get; private set; }
	public AccessoryData.ACCESSORY_TYPE AccessoryType { get; private set; }

	public void Init(AccessoryData a_data, bool a_isCloseButton, AccessoryData.ACCESSORY_TYPE a_type)
	{
		Data = a_data;
		IsCloseButton = a_isCloseButton;
		AccessoryType = a_type;
	}

	/// <summary>
	/// Clears the previous choice and sets the close button flag. Data and AccessoryType are kept.
	/// </summary>
	public void Init(bool a_isCloseButton)
	{
		SelectedPartnerNo = -1;
		IsCloseButton = a_isCloseButton;
	}

	public override void BuildDialog()
	{
		JALTAROImage atlas = ResourceManager.LoadImage("HUD").Image;
		InitDialogFrame(DIALOG_SIZE.LARGE, DIALOG_STYLE.TITLED, Localization.Get("Growup_Select_Title"), true, 0, 0);
		for (int i = 0; i < mGame.mPlayer.Companions.Count; i++)
		{
			int partnerNo = mGame.mPlayer.Companions[i];
			int level = mGame.mPlayer.GetCompanionLevel(partnerNo);
			UIButton button = Util.CreateJellyImageButton("Partner_" + partnerNo, gameObject, atlas);
			Util.SetImageButtonInfo(button, "instruction_panel5", "instruction_panel5", "instruction_panel5", mBaseDepth + 3, new Vector3(0, 180 - i * 100, 0), Vector3.one);
			Util.AddImageButtonMessage(button, this, "OnPartnerPushed", UIButtonMessage.Trigger.OnClick);
			button.isEnabled = level < Constants.MAX_CHARA_LEVEL;
			UILabel label = Util.CreateLabel("Name", button.gameObject, GameMain.LoadFont());
			Util.SetLabelInfo(label, Util.MakeLText("Growup_Partner", Localization.Get(mGame.mCompanionData[partnerNo].name), level), mBaseDepth + 4, Vector3.zero, 26, 0, 0, UIWidget.Pivot.Center);
		}
		CreateCancelButton("OnClosePushed");
	}

	/// <summary>
	/// Takes the chosen partner's number from the button name, "Partner_<number>", and closes.
	/// </summary>
	public void OnPartnerPushed(GameObject go)
	{
		if (GetBusy())
			return;
		mGame.PlaySe("SE_POSITIVE", -1);
		SelectedPartnerNo = int.Parse(go.name.Split('_')[1]);
		mSelectItem = SELECT_ITEM.PARTNERSELECT;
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
