using UnityEngine;

/// <summary>
/// Debug test for buying the paid currency (MC). It buys in the app store and shows the result.
/// </summary>
public class Debug_ServerIAP_PurchaseDialog : DialogBase
{
	// コールバック
	public delegate void OnDialogClosed();

	private OnDialogClosed mCallback;
	private UILabel mResult;

	public void Init()
	{
	}

	public override void BuildDialog()
	{
		InitDialogFrame(DIALOG_SIZE.MEDIUM, DIALOG_STYLE.TITLED, "MC Purchase Test");
		mResult = Util.CreateLabel("Result", gameObject, GameMain.LoadFont());
		Util.SetLabelInfo(mResult, string.Empty, mBaseDepth + 2, new Vector3(0, 40, 0), 24, 0, 0, UIWidget.Pivot.Center);
		UIButton button = Util.CreateJellyImageButton("ButtonBuy", gameObject, ResourceManager.LoadImage("HUD").Image);
		Util.SetImageButtonInfo(button, "LC_button_buy", "LC_button_buy", "LC_button_buy", mBaseDepth + 3, new Vector3(0, -80, 0), Vector3.one);
		Util.AddImageButtonMessage(button, this, "OnBuyPushed", UIButtonMessage.Trigger.OnClick);
		CreateCancelButton("OnClosePushed");
	}

	/// <summary>
	/// Buys the first pack, the cheapest one. If it is not paid, nothing is added.
	/// </summary>
	public void OnBuyPushed(GameObject go)
	{
		if (GetBusy())
			return;
		PurchaseData pack = ResourceManager.LoadJson<System.Collections.Generic.List<PurchaseData>>("PurchaseData.json")[0];
		AppStore.Purchase(pack.ProductID, delegate(bool paid, string receipt) {
			mResult.text = paid ? "PAID: " + pack.ProductID : "NOT PAID: " + pack.ProductID;
			JALTAROLog.I("Debug purchase " + mResult.text);
		});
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
			mCallback();
		}
		Destroy(gameObject);
	}

	public void SetClosedCallback(OnDialogClosed callback)
	{
		mCallback = callback;
	}
}
