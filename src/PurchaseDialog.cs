/*
 * Lists the gem packs from PurchaseData.json as buttons and buys the one tapped. A purchase runs
 * in two steps: payment in the app store, then the ChargeGem post with the receipt. However it
 * ends, a result dialog is shown. The state stays WAIT until that dialog closes and sets MAIN, so
 * no other purchase or close can start meanwhile.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Gem purchase. Choosing a pack pays for it in the app store, and once it is paid the server adds
/// the gems.
/// </summary>
public class PurchaseDialog : DialogBase
{
	public enum STATE
	{
		MAIN,
		WAIT,
	}

	// コールバック
	public delegate void OnDialogClosed();

	private StatusManager<STATE> mState = new StatusManager<STATE>(STATE.MAIN);
	private List<PurchaseData> mPacks;
	private OnDialogClosed mCallback;

	public override void BuildDialog()
	{
		JALTAROImage atlas = ResourceManager.LoadImage("HUD").Image;
		UIFont font = GameMain.LoadFont();
		mPacks = ResourceManager.LoadJson<List<PurchaseData>>("PurchaseData.json");
		InitDialogFrame(DIALOG_SIZE.LARGE, DIALOG_STYLE.TITLED, Localization.Get("Purchase_Title"), true, 0, 0);
		for (int i = 0; i < mPacks.Count; i++)
		{
			UIButton button = Util.CreateJellyImageButton("Pack_" + i, gameObject, atlas);
			// Buttons step down by 110 from y 200, so pack 0 is at 200, pack 1 at 90 and pack 2 at
			// -20.
			Util.SetImageButtonInfo(button, "button_gem_pack", "button_gem_pack", "button_gem_pack", mBaseDepth + 2, new Vector3(0, 200 - i * 110, 0), Vector3.one);
			Util.AddImageButtonMessage(button, this, "OnPackPushed", UIButtonMessage.Trigger.OnClick);
			UILabel label = Util.CreateLabel("Label", button.gameObject, font);
			Util.SetLabelInfo(label, Util.MakeLText("Purchase_Pack", mPacks[i].GemAmount, mPacks[i].Price), mBaseDepth + 3, Vector3.zero, 26, 0, 0, UIWidget.Pivot.Center);
		}
		CreateGemWindow(true);
		CreateCancelButton("OnCancelPushed");
	}

	public override void Update()
	{
		base.Update();
		mState.Update();
	}

	/// <summary>
	/// Buys the pack in the app store. If it is not paid, the dialog says so and adds nothing.
	/// </summary>
	public void OnPackPushed(GameObject go)
	{
		if (GetBusy() || mState.GetStatus() != STATE.MAIN)
			return;
		// The index is read back from the button name, so Pack_2 selects mPacks[2].
		PurchaseData pack = mPacks[int.Parse(go.name.Substring("Pack_".Length))];
		// WAIT is set before the store call, so taps are ignored while the payment and the server
		// post run.
		mState.Reset(STATE.WAIT);
		AppStore.Purchase(pack.ProductID, delegate(bool paid, string receipt) {
			if (!paid)
			{
				ShowResult("Purchase_Failed_Desc");
				return;
			}
			Network.Post("ChargeGem", new System.Text.Json.Nodes.JsonObject { ["productID"] = pack.ProductID, ["receipt"] = receipt }, delegate(int code, System.Text.Json.Nodes.JsonNode answer) {
				if (code != 0)
				{
					ShowResult("Purchase_Failed_Desc");
					return;
				}
				// Gems are set from the server's answer and saved only after a zero code. A failed
				// post or payment changes nothing.
				mGame.SetDollar(answer);
				mGame.Save();
				ShowResult("Purchase_Done_Desc");
			});
		});
	}

	private void ShowResult(string a_desc)
	{
		// The result dialog is a child of this one and is drawn 20 depth above it.
		ConfirmDialog dialog = Util.CreateGameObject("PurchaseResultDialog", gameObject).AddComponent<ConfirmDialog>();
		dialog.SetBaseDepth(mBaseDepth + 20);
		dialog.Init(Localization.Get("Purchase_Title"), Localization.Get(a_desc), ConfirmDialog.CONFIRM_DIALOG_STYLE.OK_ONLY, true);
		dialog.SetClosedCallback(delegate(ConfirmDialog.SELECT_ITEM item) {
			mState.Change(STATE.MAIN);
		});
	}

	public void OnCancelPushed(GameObject go)
	{
		if (GetBusy() || mState.GetStatus() != STATE.MAIN)
			return;
		mGame.PlaySe("SE_NEGATIVE", -1);
		Close();
	}

	public override void OnBackKeyPress()
	{
		OnCancelPushed(null);
	}

	public override void OnCloseFinished()
	{
		if (mCallback != null)
		{
			mCallback();
		}
		Destroy(gameObject);
	}

	public void SetClosedCallback(OnDialogClosed callback)
	{
		mCallback = callback;
	}
}
