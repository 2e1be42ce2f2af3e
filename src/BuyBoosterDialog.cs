/*
 * Confirms buying a booster pack with gems. Init must supply the shop item before BuildDialog
 * reads its booster, count and price. Buy moves the state to NETWORK, and Update posts the
 * request. The reply then does one of three things. On success it updates gems, the limited-time
 * count and the player's boosters and closes with BUY. On a failure code it opens an error dialog
 * and waits for it. On an authorization error it calls the auth callback and closes without the
 * closed callback.
 */
using UnityEngine;

/// <summary>
/// Confirms a booster purchase. Sends the buy-with-gems request, reports the result and closes.
/// </summary>
public class BuyBoosterDialog : DialogBase
{
	public enum STATE
	{
		MAIN,
		NETWORK,
		WAIT,
	}

	// 選択肢
	public enum SELECT_ITEM
	{
		BUY,
		CANCEL,
	}

	// 開いた場所
	public enum PLACE
	{
		IN_SHOP,
	}

	// コールバック
	public delegate void OnDialogClosed(ShopItemData data, SELECT_ITEM item);
	public delegate void OnAuthErrorClosed();

	public PLACE mPlace;

	private StatusManager<STATE> mState = new StatusManager<STATE>(STATE.MAIN);
	private ShopItemData mItem;
	private SELECT_ITEM mSelectItem = SELECT_ITEM.CANCEL;
	private OnDialogClosed mCallback;
	private OnAuthErrorClosed mAuthErrorCallback;

	public void Init(ShopItemData a_item)
	{
		mItem = a_item;
	}

	public override void BuildDialog()
	{
		JALTAROImage atlas = ResourceManager.LoadImage("HUD").Image;
		UIFont font = GameMain.LoadFont();
		BoosterData booster = mGame.mBoosterData[mItem.BoosterID];
		InitDialogFrame(DIALOG_SIZE.MEDIUM, DIALOG_STYLE.TITLED, Localization.Get("Store_Buy_Title"), true, 0, 0);

		UISprite icon = Util.CreateSprite("Icon", gameObject, atlas);
		// A booster whose iconBuy is the text "null" shows the item-set image instead.
		Util.SetSpriteInfo(icon, booster.iconBuy == "null" ? "button_boosterdialog_itemset" : booster.iconBuy, mBaseDepth + 2, new Vector3(0, 80, 0), Vector3.one, false);

		UILabel label = Util.CreateLabel("Desc", gameObject, font);
		Util.SetLabelInfo(label, Util.MakeLText("Store_Buy_Desc", Localization.Get(booster.name), mItem.BoosterNum, mItem.GemAmount), mBaseDepth + 2, new Vector3(0, -20, 0), 26, 0, 0, UIWidget.Pivot.Center);
		SetDialogLabelEffect2(label);

		UIButton button = Util.CreateJellyImageButton("ButtonBuy", gameObject, atlas);
		Util.SetImageButtonInfo(button, "LC_button_buy", "LC_button_buy", "LC_button_buy", mBaseDepth + 3, new Vector3(0, -120, 0), Vector3.one);
		Util.AddImageButtonMessage(button, this, "OnBuyPushed", UIButtonMessage.Trigger.OnClick);
		CreateCancelButton("OnCancelPushed");
	}

	public override void Update()
	{
		base.Update();
		// The post is sent only while the state is NETWORK and IsChanged reports a change.
		// mState.Update runs after this check.
		if (mState.GetStatus() == STATE.NETWORK && mState.IsChanged())
		{
			Network.Post("BuyItem", new System.Text.Json.Nodes.JsonObject { ["shopItemID"] = mItem.Index }, OnBuyAnswer);
		}
		mState.Update();
	}

	public void OnBuyPushed(GameObject go)
	{
		// Buy and Cancel are ignored while busy or outside MAIN, so a second tap during a request
		// or an error dialog sends nothing.
		if (GetBusy() || mState.GetStatus() != STATE.MAIN)
			return;
		mGame.PlaySe("SE_POSITIVE", -1);
		mState.Change(STATE.NETWORK);
	}

	/// <summary>
	/// Handles the purchase reply. On success, stores balance and buy count, adds boosters and saves.
	/// </summary>
	private void OnBuyAnswer(int a_code, System.Text.Json.Nodes.JsonNode a_answer)
	{
		if (a_code == (int)Server.ErrorCode.NOT_AUTHORIZED)
		{
			if (mAuthErrorCallback != null)
			{
				mAuthErrorCallback();
			}
			// mCallback is cleared before Close, so OnCloseFinished reports nothing after an auth
			// error.
			mCallback = null;
			Close();
			return;
		}
		if (a_code != 0)
		{
			// NOT_ENOUGH_DOLLAR gets its own text, and any other nonzero code gets the general buy
			// error.
			string desc = a_code == (int)Server.ErrorCode.NOT_ENOUGH_DOLLAR ? "Store_NotEnough_Desc" : "Store_BuyError_Desc";
			ConfirmDialog dialog = Util.CreateGameObject("BuyErrorDialog", ParentGameObject).AddComponent<ConfirmDialog>();
			dialog.Init(Localization.Get("Store_Buy_Title"), Localization.Get(desc), ConfirmDialog.CONFIRM_DIALOG_STYLE.OK_ONLY, true);
			dialog.SetClosedCallback(delegate(ConfirmDialog.SELECT_ITEM item) {
				mState.Change(STATE.MAIN);
			});
			// WAIT blocks both buttons until the error dialog's callback sets MAIN again, after
			// which the player may retry.
			mState.Change(STATE.WAIT);
			return;
		}
		mGame.SetDollar(a_answer);
		foreach (ShopLimitedTime limited in mGame.SegmentProfile.ShopItemList)
		{
			if (limited.ShopItemID == mItem.Index)
			{
				limited.ShopCount = (int)a_answer["count"];
			}
		}
		// The booster kind comes from the booster data's index, and the amount from the shop item.
		mGame.mPlayer.AddBoosterNum((Def.BOOSTER_KIND)mGame.mBoosterData[mItem.BoosterID].index, mItem.BoosterNum);
		mGame.Save();
		// BUY is recorded only here, after the save, so the callback sees BUY only for a completed
		// purchase.
		mSelectItem = SELECT_ITEM.BUY;
		Close();
	}

	public void OnCancelPushed(GameObject go)
	{
		if (GetBusy() || mState.GetStatus() != STATE.MAIN)
			return;
		mGame.PlaySe("SE_NEGATIVE", -1);
		mSelectItem = SELECT_ITEM.CANCEL;
		Close();
	}

	public override void OnBackKeyPress()
	{
		// The back key shares the cancel guard, so it too does nothing while a request or an error
		// dialog is pending.
		OnCancelPushed(null);
	}

	public override void OnCloseFinished()
	{
		if (mCallback != null)
		{
			mCallback(mItem, mSelectItem);
		}
		Destroy(gameObject);
	}

	public void SetClosedCallback(OnDialogClosed callback)
	{
		mCallback = callback;
	}

	public void SetAuthErrorClosedCallback(OnAuthErrorClosed callback)
	{
		mAuthErrorCallback = callback;
	}
}
