/*
 * A store dialog that runs as a per-frame state machine. It starts in NETWORK_00 and steps through
 * user auth, gem count and segment profile, in that order. Each step has a start state and a
 * polling "_1" state, and network failures route through error dialogs whose callbacks retry,
 * return to MAIN or close the store. INIT then builds three rows of shop items through ActivateTab
 * and moves to MAIN. Buttons act only in MAIN while not busy; each sub-dialog they open parks the
 * state in WAIT until its close callback moves it on.
 */
using UnityEngine;
using System.Collections.Generic;

public class ShopDialog : DialogBase
{
	public enum STATE
	{
		INIT = 0,
		MAIN,
		CLOSE,
		WAIT,

		NETWORK_00,
		NETWORK_00_1,
		NETWORK_00_2,
		NETWORK_01,
		NETWORK_01_1,
		NETWORK_01_2,
		NETWORK_03,
		NETWORK_03_1,
		NETWORK_03_2,

		AUTHERROR_WAIT,
	};

	/// <summary>
	/// The initial state makes the network chain run before any item list exists.
	/// </summary>
	protected StatusManager<STATE> mState = new StatusManager<STATE>(STATE.NETWORK_00);
	public STATE OverwriteState = STATE.WAIT;
	/// <summary>
	/// The state that showed the network error; a sign-in error closes the store when its dialog
	/// closes, any other goes back to MAIN.
	/// </summary>
	STATE mPrevStateError = STATE.MAIN;

	/// <summary>
	/// A public copy of the current state, refreshed each frame the dialog is not busy.
	/// </summary>
	public STATE StateStatus;
	private OnDialogClosed mCallback;

	private EULADialog mEULADialog;
	private OnAuthErrorClosed mAuthErrorCallback;

	private bool mFromMap;
	/// <summary>
	/// The booster whose item gets focus in the list; 0 means none, because ActivateTab only
	/// matches values above 0.
	/// </summary>
	private int mBoosterID = 0;
	public int SelectedSlot;
	private SMVerticalListInfo mShopItemListInfo;
	private SMVerticalList	 mShopItemList;
	private GameObject mListRoot;

	private UISprite mSpriteFrame;
	private GameObject mListTop; 
	private GameObject mListMid;
	private GameObject mListDown;

	ShopItemListItem mBoughtItem;

	// error check
	private ConfirmDialog mErrorDialog;

	BuyBoosterDialog mBuyBoosterDialog;
	private SMVerticalListItem mDetailItem;
	private GameObject mDetailItemGO;
	/// <summary>
	/// Makes MAIN center on the detail item once per Init instead of every frame.
	/// </summary>
	private bool mIsCentered;

	private UISsSprite mUISsAnime;

	/// <summary>
	/// 初期化.
	/// </summary>
	public override void Awake ()
	{
		base.Awake ();
	}

	/// <summary>
	/// 開始
	/// </summary>
	public override void Start ()
	{
		base.Start ();
	}


	/// <summary>更新
	/// 通常、継承はしない。
	/// 派生先では通常 Update() を使うこと。
	/// </summary>
	public override void Update()
	{
		// 継承の継承はしない、基本処理を通過させるためのもの
		base.Update();
		// While busy, only the status manager advances; the switch below is skipped for that
		// frame.
		if(GetBusy() == true)
		{
			mState.Update();
			return;
		}

		StateStatus = mState.GetStatus();
		switch( StateStatus )
		{
		case STATE.INIT:

			// On success ActivateTab itself changes the state to MAIN, so INIT runs only once.
			ActivateTab( mBoosterID );
			CreateGemWindow(false);
			break;

		case STATE.MAIN:
			if (mShopItemList != null && mDetailItemGO != null)
			{
				// Centering waits until the list reports it is initialized and the detail button
				// exists, since OnCreateItem sets mDetailItemGO.
				if (mShopItemList.initialized == true && mIsCentered == false)
				{
					mShopItemList.CenterOn(mDetailItemGO);
					mIsCentered = true;
				}
			}

			break;

		case STATE.CLOSE:
			break;

		case STATE.WAIT:
			break;

		// ネットワーク

		case STATE.NETWORK_00:		// ユーザー認証
			// A false return means no request was started, so the stored success flag decides
			// between skipping ahead and the error dialog; a true return leaves polling to
			// NETWORK_00_1.
			if(mGame.Network_UserAuth() == false)
			{
				if(GameMain.mUserAuthSucceed == true)
				{
					mState.Change(ShopDialog.STATE.NETWORK_01);
				}
				else
				{
					ShowNetworkErrorDialog();
				}
			}
			else
			{
				mState.Change(ShopDialog.STATE.NETWORK_00_1);
			}
			break;

		case STATE.NETWORK_00_1:	// ユーザー認証
			if(GameMain.mUserAuthCheckDone == true)
			{
				if(GameMain.mUserAuthSucceed == true)
				{
					// A transferred account goes to AUTHERROR_WAIT, which closes the store through
					// the auth-error path instead of continuing.
					if( GameMain.mUserAuthTransferred == false )
					{
						mState.Change(ShopDialog.STATE.NETWORK_00_2);
					}else{
						mState.Change(ShopDialog.STATE.AUTHERROR_WAIT);
					}
				}
				else
				{
					Server.ErrorCode errorCode = GameMain.mUserAuthErrorCode;
					switch( errorCode )
					{
					// メンテナンスの場合
					case Server.ErrorCode.MAINTENANCE_MODE:
						// NETWORK_00 is passed as an int and returned to OnConnectErrorAuthRetry,
						// which restores it and so restarts auth. Only the maintenance case also
						// offers abandon; every other error offers retry alone.
						mGame.CreateConnectErrorDialog(GameMain.ConnectErrorType.MAINTENANCE, (int)ShopDialog.STATE.NETWORK_00, OnConnectErrorAuthRetry, OnConnectErrorAuthAbandon);
						mState.Change(ShopDialog.STATE.WAIT);
						break;
						
					// それ以外	
					default:
						mGame.CreateConnectErrorDialog(GameMain.ConnectErrorType.RETRY_ONLY, (int)ShopDialog.STATE.NETWORK_00, OnConnectErrorAuthRetry, null);
						mState.Change(ShopDialog.STATE.WAIT);
						break;
					}
				}
			}
			break;

		case STATE.NETWORK_00_2:
			mState.Change(ShopDialog.STATE.NETWORK_01);
			break;

		case STATE.NETWORK_01:		// 所持ジェム取得
			if(mGame.Network_GetGemCount() == false)
			{
				if(GameMain.mGetGemCountSucceed == true)
				{
					mState.Change(ShopDialog.STATE.NETWORK_03);
				}
				else
				{
					ShowNetworkErrorDialog();
				}
			}
			else
			{
				mState.Change(ShopDialog.STATE.NETWORK_01_1);
			}
			break;

		case STATE.NETWORK_01_1:	// 所持ジェム取得
			if(GameMain.mGetGemCountCheckDone == true)
			{
				if(GameMain.mGetGemCountSucceed == true)
				{
					mState.Change(ShopDialog.STATE.NETWORK_01_2);
				}
				else
				{
					ShowNetworkErrorDialog();
				}
			}
			break;

		case STATE.NETWORK_01_2:
			mState.Change(ShopDialog.STATE.NETWORK_03);
			break;

		case STATE.NETWORK_03:		// Segment Profile通信
			if(mGame.Network_GetSegmentProfile() == false)
			{
				// On this path the done flag, not the success flag, decides whether to skip ahead.
				if (GameMain.mSegmentProfileCheckDone == true)
				{
					mState.Change(ShopDialog.STATE.NETWORK_03_2);
				}
				else
				{
					ShowNetworkErrorDialog();
				}
			}
			else
			{
				mState.Change(ShopDialog.STATE.NETWORK_03_1);
			}
			break;

		case STATE.NETWORK_03_1:	// Segment Profile通信
			if(GameMain.mSegmentProfileCheckDone == true)
			{
				if(GameMain.mSegmentProfileSucceed == true)
				{
					mState.Change(ShopDialog.STATE.NETWORK_03_2);
				}
				else
				{
					Server.ErrorCode errorCode = GameMain.mSegmentProfileErrorCode;
					switch( errorCode )
					{
					// メンテナンスの場合
					case Server.ErrorCode.MAINTENANCE_MODE:
						mGame.CreateConnectErrorDialog(GameMain.ConnectErrorType.MAINTENANCE, (int)ShopDialog.STATE.NETWORK_03, OnConnectErrorSegmentRetry, OnConnectErrorSegmentAbandon);
						mState.Change(ShopDialog.STATE.WAIT);
						break;
						
					// それ以外	
					default:
						// Unlike auth, a non-maintenance segment error still offers both retry and
						// abandon.
						mGame.CreateConnectErrorDialog(GameMain.ConnectErrorType.CONNECT_TITLE, (int)ShopDialog.STATE.NETWORK_03, OnConnectErrorSegmentRetry, OnConnectErrorSegmentAbandon);
						mState.Change(ShopDialog.STATE.WAIT);
						break;
					}
				}
			}
			break;

		case STATE.NETWORK_03_2:
			// Building the list waits until every network step has passed.
			mState.Change(ShopDialog.STATE.INIT);
			break;

		case STATE.AUTHERROR_WAIT:
			// The closed callback is cleared first so OnCloseFinished runs only the auth-error
			// callback. Switching to WAIT stops this case from repeating next frame.
			SetClosedCallback(null);
			if(mAuthErrorCallback != null) mAuthErrorCallback();
			Close();
			mState.Change(STATE.WAIT);
			break;
		}

		mState.Update();
	}
	
	/// <summary>
	/// Runs after a purchase dialog closes and rebuilds the grid, since limits and counts may now
	/// hide items. The row anchors are recreated at the same positions BuildDialog uses; this also
	/// resets the bottom row's x offset, which ActivateTab shifts.
	/// </summary>
	private void OnBuyBoosterDialogClosed(ShopItemData ItemData, BuyBoosterDialog.SELECT_ITEM item)
	{
		if (mListTop != null)
		{
			Destroy(mListTop.gameObject);
			mListTop = null;
		}

		if (mListMid != null)
		{
			Destroy(mListMid.gameObject);
			mListMid = null;
		}

		if (mListDown != null)
		{
			Destroy(mListDown.gameObject);
			mListDown = null;
		}

		mListTop = Util.CreateGameObject("top", mSpriteFrame.gameObject);
		mListTop.transform.localPosition = new Vector3(0, 112 );

		mListMid = Util.CreateGameObject("mid", mSpriteFrame.gameObject);
		mListMid.transform.localPosition = new Vector3(0, 15 );
		
		mListDown = Util.CreateGameObject("down", mSpriteFrame.gameObject);
		mListDown.transform.localPosition = new Vector3(0, -84 );

		// ActivateTab switches to MAIN on success. With nothing left for sale it builds no list
		// and opens the empty-store error dialog, and the state stays WAIT until that closes the store.
		ActivateTab(mBoosterID);

		mBoughtItem = null;
		if (mListRoot != null)
		{
			mState.Change(STATE.MAIN);
		}

	}

	/// <summary>
	/// 解放時の処理
	/// </summary>
	public override void OnDestroy()
	{
		base.OnDestroy();
	}

	/// <summary>
	/// Must run before INIT so ActivateTab knows which booster to focus; it also re-arms the
	/// one-time centering.
	/// </summary>
	public void Init( bool a_isFromMap, int a_boostID = 0 )
	{
		mFromMap = a_isFromMap;
		mBoosterID = a_boostID;
		mIsCentered = false;
	}

	/// <summary>
	/// ダイアログを制作する
	/// </summary>
	override public void BuildDialog()
	{
		// Generate main UI
		JALTAROImage atlas = ResourceManager.LoadImage("HUD").Image;
		UIFont font = GameMain.LoadFont();

		InitDialogFrame(DIALOG_SIZE.LARGE, DIALOG_STYLE.TUXEDTITLED, Localization.Get("Store_Title"), true, 0, 0 );

		UISprite sprite = Util.CreateSprite("tuxedomask", gameObject, atlas );
		Util.SetSpriteInfo(sprite, "store_tuxedomask", mBaseDepth+1, new Vector3( -181.0f, 214.0f ,0.0f) , Vector3.one, false);

		sprite = Util.CreateSprite("balloon", gameObject, atlas );
		Util.SetSpriteInfo(sprite, "store_balloon", mBaseDepth+2, new Vector3( 90.0f, 192.0f ,0.0f) , Vector3.one, false);

		// The description text takes Constants.HAVE_LIMIT_SD as its format argument.
		string message = string.Format(Localization.Get("Store_Desc00"), Constants.HAVE_LIMIT_SD); 
		UILabel label = Util.CreateLabel("tuxed_desc", sprite.gameObject, font );		
		Util.SetLabelInfo(label, message, mBaseDepth+3, new Vector3(0.0f, 7f,  0.0f), 24, 0, 0, UIWidget.Pivot.Center);
		DialogBase.SetDialogLabelEffect2( label );
		label.SetDimensions(500,110);
		label.fontSize = 24;
		
		UIButton button = Util.CreateJellyImageButton("button_gem", gameObject, atlas );
		Util.SetImageButtonInfo(button, "LC_button_buy_jem", "LC_button_buy_jem", "LC_button_buy_jem", mBaseDepth+1, new Vector3(185.0f, 134.0f, 0.0f), Vector3.one );
		Util.AddImageButtonMessage(button, this, "OnBuyGemPushed", UIButtonMessage.Trigger.OnClick );




		mSpriteFrame = Util.CreateSprite("Instruction", gameObject, atlas );
		Util.SetSpriteInfo(mSpriteFrame, "instruction_panel2", mBaseDepth+1, new Vector3(0.0f, -78.0f, 0.0f), Vector3.one, false);
		mSpriteFrame.type = UIBasicSprite.Type.Sliced;
		mSpriteFrame.SetDimensions(532,368);

		// Three anchors inside the frame hold the top, middle and bottom rows, placed at y 112, 15
		// and -84.
		mListTop = Util.CreateGameObject("top", mSpriteFrame.gameObject);
		mListTop.transform.localPosition = new Vector3(0, 112 );

		mListMid = Util.CreateGameObject("mid", mSpriteFrame.gameObject);
		mListMid.transform.localPosition = new Vector3(0, 15 );
		
		mListDown = Util.CreateGameObject("down", mSpriteFrame.gameObject);
		mListDown.transform.localPosition = new Vector3(0, -84 );

		// リスト項目のスクロール幅を変えるには、MakeVerticalList呼び出し元ではなく、SMVerticalListの定義部分と、
		// SMVerticalListから派生して同様の機能を有する各クラスの修正で頑張る
		// 今回はリストがシンプルゆえに直リストとして生成
		// ウィンドウの表示エリアなので、スクロール幅、リストセルのサイン、当たり判定、スクロールの表示位置の補正を行う
		label = Util.CreateLabel("Label", mSpriteFrame.gameObject, font);
		message = Util.MakeLText("Store_DescInfo");
		Util.SetLabelInfo(label, message,mBaseDepth+2,new Vector3(0.0f,-157,0.0f),23,0,0,UIWidget.Pivot.Center);
		label.color = Def.DEFAULT_MESSAGE_COLOR;

		sprite = Util.CreateSprite("sen", label.gameObject, atlas );
		Util.SetSpriteInfo(sprite, "line00", mBaseDepth+2, new Vector3(0.0f, 24.0f, 0.0f), Vector3.one, false);
		sprite.type = UIBasicSprite.Type.Sliced;
		sprite.SetDimensions(500, 6);

		// The same list info serves all three rows, so their cells share size and spacing.
		mShopItemListInfo = new SMVerticalListInfo( 1, 435, 115, 1, 435, 115, 0, 110, 0);
	

		CreateCancelButton("OnCancelPushed");
	
		// With no shop entries or a zero UUID, the state is parked in WAIT and an error dialog is
		// shown; closing that dialog closes the store.
		if(mGame.SegmentProfile.ShopItemList.Count == 0 || SingletonMonoBehaviour<Network>.Instance.UUID == 0)
		{
			mState.Reset(STATE.WAIT, true);
			
			mErrorDialog = Util.CreateGameObject("StoreError", ParentGameObject).AddComponent<ConfirmDialog>();
			mErrorDialog.Init(Localization.Get("Store_Title_Error"), Localization.Get("Store_Desc_Error00"), ConfirmDialog.CONFIRM_DIALOG_STYLE.OK_ONLY, true);
			mErrorDialog.SetClosedCallback(new ConfirmDialog.OnDialogClosed(OnErrorDialogClosed));
		}

	}

	/// <summary>
	/// Raises the popup closed event.
	/// </summary>
	private void OnErrorDialogClosed(ConfirmDialog.SELECT_ITEM i)
	{
		mGame.PlaySe( "SE_NEGATIVE" , -1);
		Close();
	}

	/// <summary>
	/// Filters the segment's shop entries and fills up to four items per row, at most twelve in
	/// total. It then builds one horizontal list per row anchor and changes to MAIN; an empty top
	/// row leads to the error dialog instead.
	/// </summary>
	private void ActivateTab(int a_boosterID)
	{
		JALTAROImage atlas = ResourceManager.LoadImage("HUD").Image;
		UIFont font = GameMain.LoadFont();
		int bgItemDepth = mBaseDepth + 5;
		

		List<SMVerticalListItem> topRowItems = new List<SMVerticalListItem>();
		List<SMVerticalListItem> midRowItems = new List<SMVerticalListItem>();
		List<SMVerticalListItem> bottomRowItems = new List<SMVerticalListItem>();

		if(mListRoot != null)
		{
			Destroy(mListRoot);
			mListRoot = null;
		}

		// ListItemを配置
		SMVerticalListItem detailItem = null;
		// An entry is skipped when its ID is missing from mShopItemData, its BoosterID is not
		// below mBoosterData.Count, Display is 0, or it is listed in WebSale.DetailList.
		for (int i = 0; i < mGame.SegmentProfile.ShopItemList.Count; ++i)
		{
			int index = mGame.SegmentProfile.ShopItemList[i].ShopItemID;
			if(mGame.mShopItemData.ContainsKey(index) == true)
			{
				if(mGame.mBoosterData.Count <= mGame.mShopItemData[index].BoosterID)
				{
					continue;
				}
				ShopItemData itemdata = mGame.mShopItemData[index];
				if(itemdata.Display == 0 )
				{
					continue;
				}

				if (mGame.SegmentProfile.WebSale.DetailList.Contains(index))
				{
					continue;
				}
				
				ShopItemListItem cItem = new ShopItemListItem();
				cItem.enable = true;
				cItem.data = itemdata;
				
				// 販売期間帯を調べる
				int limit = 0;
				int count = 0;
				int indexcheck = 0;
				double starttime = 0;
				double endtime = 0;
				// The inner loop reads the sale window, limit and count from the matching entry;
				// if an ID appears twice, the later entry's values win.
				for(int j = 0; j< mGame.SegmentProfile.ShopItemList.Count; ++j)
				{
					int cindex = mGame.SegmentProfile.ShopItemList[j].ShopItemID;
					if(cindex == cItem.data.Index)
					{
						starttime = mGame.SegmentProfile.ShopItemList[j].StartTime;
						endtime = mGame.SegmentProfile.ShopItemList[j].EndTime;
						indexcheck = mGame.SegmentProfile.ShopItemList[j].ShopItemID;
						limit = mGame.SegmentProfile.ShopItemList[j].ShopItemLimit;
						count = mGame.SegmentProfile.ShopItemList[j].ShopCount;
					}
				}
				
				bool bEnablePurchase = mGame.mPlayer.IsEnablePurchaseItem(indexcheck, limit, count);
				//販売期間時刻のチェックでコンテンツを入れる
				System.DateTime nowTime = System.DateTime.Now;
				System.DateTime sTime = DateTimeUtil.UnixTimeStampToDateTime(starttime, true);
				System.DateTime eTime = DateTimeUtil.UnixTimeStampToDateTime(endtime, true);
				// Equal start and end times, for example both 0, mean no sale window. Otherwise
				// the current time must be strictly between them.
				if ((starttime == endtime || (sTime < nowTime && nowTime < eTime)))//Condition_ShopItemList :: 販売期間が無 または 販売開始 < 現在時刻 < 販売終了
				{
					if(bEnablePurchase)
					{
						// Rows fill in order. With 6 qualifying items the top row gets 4 and the
						// middle row 2; a 13th item and later ones are dropped.
						if (topRowItems.Count < 4)
						{
							topRowItems.Add(cItem);
						}
						else if (midRowItems.Count < 4)
						{
							midRowItems.Add(cItem);
						}
						else if (bottomRowItems.Count < 4)
						{
							bottomRowItems.Add(cItem);
						}
					}
				}

				// The detail item is chosen even if it failed the time or purchase check, and the
				// last match wins. Without a match, the first top-row item is used.
				if(a_boosterID > 0)
				{
					if(cItem.data.BoosterID == a_boosterID)
					{
						detailItem = cItem;
					}
				}
			}
		}

		// Rows fill from the top, so an empty top row means nothing at all qualified.
		if(topRowItems.Count == 0)
		{
			mState.Reset(STATE.WAIT, true);
			
			mErrorDialog = Util.CreateGameObject("StoreError", ParentGameObject).AddComponent<ConfirmDialog>();
			mErrorDialog.Init(Localization.Get("Store_Title_Error"), Localization.Get("Store_Desc_Error00"), ConfirmDialog.CONFIRM_DIALOG_STYLE.OK_ONLY, true);
			mErrorDialog.SetClosedCallback(new ConfirmDialog.OnDialogClosed(OnErrorDialogClosed));
			return;
		}

		if (detailItem == null)
		{
			detailItem = topRowItems[0];
		}
		mDetailItem = detailItem;

		mListRoot = Util.CreateGameObject("ListRootTop", mListTop.gameObject );

		mShopItemList = SMVerticalList.Make (mListRoot,
		                                     this,
		                                     mShopItemListInfo,
		                                     topRowItems,
		                                     0f,
		                                     8.0f,
		                                     bgItemDepth,		
		                                     false,
		                                     UIScrollView.Movement.Horizontal,
		                                     false,
		                                     true);

		mShopItemList.OnCreateItem = OnCreateItem;

		mListRoot = Util.CreateGameObject("ListRootMid", mListMid.gameObject );

		mShopItemList = SMVerticalList.Make (mListRoot,
		                                     this,
		                                     mShopItemListInfo,
		                                     midRowItems,
		                                     0f,
		                                     8.0f,
		                                     bgItemDepth,		
		                                     false,
		                                     UIScrollView.Movement.Horizontal,
		                                     false,
		                                     true);

		mShopItemList.OnCreateItem = OnCreateItem;

		// Centers a partial bottom row by shifting it 55 per missing item: one item gives (4-1)*55
		// = 165. A full or empty row keeps x at 0.
		switch (bottomRowItems.Count)
		{
			case 1:
				mListDown.transform.localPosition = new Vector3(165, -84);
				break;
			case 2:
				mListDown.transform.localPosition = new Vector3(110, -84);
				break;
			case 3:
				mListDown.transform.localPosition = new Vector3(55, -84);
				break;
		}

		mListRoot = Util.CreateGameObject("ListRootDown", mListDown.gameObject );

		mShopItemList = SMVerticalList.Make (mListRoot,
		                                     this,
		                                     mShopItemListInfo,
		                                     bottomRowItems,
		                                     0f,
		                                     8.0f,
		                                     bgItemDepth,		
		                                     false,
		                                     UIScrollView.Movement.Horizontal,
		                                     false,
		                                     true);

		mShopItemList.OnCreateItem = OnCreateItem;
		
		
		mState.Change(STATE.MAIN);
	}

	/// <summary>
	/// Builds one cell as the list creates it: a 100×115 back sprite, an icon button, an optional
	/// sale-name sprite and an optional shine effect.
	/// </summary>
	private void OnCreateItem(GameObject itemGO, int index, SMVerticalListItem item, SMVerticalListItem lastItem)
	{
		ShopItemListItem shopItem = item as ShopItemListItem;
		JALTAROImage atlas = ResourceManager.LoadImage("HUD").Image;

		float width = 100.0f;
		float height = 115.0f;
		
		// 背景
		UISprite sprite = Util.CreateSprite("Back", itemGO.gameObject, atlas);
		Util.SetSpriteInfo( sprite, "null",
		                   mBaseDepth+7,
		                   Vector3.zero,
		                   Vector3.one,
		                   false);
		
		sprite.width = (int)width;
		sprite.height = (int)height;
		
		// ボタンのアイコン
		string iconName = mGame.mBoosterData[shopItem.data.BoosterID].iconBuy;
		bool isSaleName = false;
		
		// Either a booster icon of "null" or a set ShopIconName switches to the generic item-set
		// button, with ShopIconName drawn on top.
		if(iconName == "null")
		{
			iconName = "button_boosterdialog_itemset";
			isSaleName = true;
		}

		if (!string.IsNullOrEmpty(shopItem.data.ShopIconName))
		{
			iconName = "button_boosterdialog_itemset";
			isSaleName = true;
		}

		// 購入
		UIButton iconButton = Util.CreateJellyImageButton("ShopIcon_" + shopItem.data.Index, itemGO.gameObject, atlas);
		Util.SetImageButtonInfo(iconButton, iconName, iconName, iconName, mBaseDepth + 8, new Vector3(0, 0, 0), Vector3.one );
		Util.AddImageButtonMessage(iconButton, this, "OnShopIconPushed", UIButtonMessage.Trigger.OnClick);	
		// Saves the detail item's button so MAIN can center the list on it.
		if (shopItem == mDetailItem)
		{
			mDetailItemGO = iconButton.gameObject;
		}

		// Links the button to its list item so OnShopIconPushed can find the item from the clicked
		// object.
		SMVerticalComponent com = iconButton.gameObject.AddComponent<SMVerticalComponent>();
		com.ListItem = shopItem;
		com.Index = index;

		if(isSaleName == true)
		{
			sprite = Util.CreateSprite("SaleNameIcon", iconButton.gameObject, atlas);
			Util.SetSpriteInfo( sprite, shopItem.data.ShopIconName,
			         mBaseDepth+9,
			         new Vector3(0, 29, 0),
			         Vector3.one,
			         false);
		}

		// The shine is parented to the sale-name sprite when one was made, otherwise to the back
		// sprite.
		if (shopItem.data.IsSale == true)
		{
			// シャインのエフェクトを選択
			mUISsAnime = Util.CreateGameObject("SHINE", sprite.gameObject).AddComponent<UISsSprite>();
			mUISsAnime.Animation = ResourceManager.LoadSsAnimation("EFFECT_SHINE_SMALL").SsAnime;
			mUISsAnime.depth = mBaseDepth+10;
			mUISsAnime.transform.localPosition = new Vector3(0.0f, -67, 0.0f);
			mUISsAnime.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
			mUISsAnime.Play();
		}

		UIDragScrollView dragscr = iconButton.gameObject.AddComponent<UIDragScrollView>();
		dragscr.scrollView = mShopItemList.mListScrollView;

		// スクロールの表示位置
		mShopItemList.SetScrollBarPosition(new Vector3(0, -51, 0));
	}

	
	/// <summary>
	/// Opens the purchase confirmation for the clicked item and parks the state in WAIT. Its close
	/// callback rebuilds the grid, and its auth-error callback moves to AUTHERROR_WAIT.
	/// </summary>
	void OnShopIconPushed(GameObject go)
	{
		// busy中は押せない
		if( GetBusy() == true )
			return;
		// メインメニューの状態以外では押せない
		if( mState.GetStatus() != STATE.MAIN )
			return;

		// 選んだGOのコンポーネントから情報を取得してアイテム情報を取得する
		SMVerticalComponent c = go.GetComponent<SMVerticalComponent>();
		if(c != null )
		{
			ShopItemListItem shopItem = c.ListItem as ShopItemListItem;
			mBoughtItem = shopItem;

			// 購入確認ダイアログ
			GameMain.mBuyGemPlace = ServerIAP.BuyGemPlace.ITEM_SHOP;

			mBuyBoosterDialog = Util.CreateGameObject("BoosterDialog", ParentGameObject).AddComponent<BuyBoosterDialog>();
			mBuyBoosterDialog.Init(mGame.mShopItemData[mBoughtItem.data.Index]);
			mBuyBoosterDialog.mPlace = BuyBoosterDialog.PLACE.IN_SHOP;
			mBuyBoosterDialog.SetClosedCallback(new BuyBoosterDialog.OnDialogClosed(OnBuyBoosterDialogClosed));
			mBuyBoosterDialog.SetAuthErrorClosedCallback(delegate() {
				mState.Change(STATE.AUTHERROR_WAIT);
			});

			// The item data has already been handed to the dialog, so the reference is dropped.
			mBoughtItem = null;
			mState.Reset(STATE.WAIT, false);

		}
	}

	/// <summary>
	/// Opens the gem purchase dialog above this one and waits in WAIT until it reports closed.
	/// </summary>
	private void OnBuyGemPushed(GameObject go)
	{
		if( GetBusy() == true )
			return;
		// メインメニューの状態以外では押せない
		if( mState.GetStatus() != STATE.MAIN )
			return;
		
		GameMain.mBuyGemPlace = ServerIAP.BuyGemPlace.SHOP;

		PurchaseDialog dialog =
			Util.CreateGameObject("PurchasDialog", this.transform.parent.gameObject).AddComponent<PurchaseDialog>();
		dialog.SetBaseDepth(mBaseDepth + 10);
		dialog.SetClosedCallback(new PurchaseDialog.OnDialogClosed(OnPurchaseDialogClosed));
		
		mState.Reset(STATE.WAIT, true);
	}

	public void OnPurchaseDialogClosed()
	{
		mState.Change(STATE.MAIN);
	}

	/// <summary>
	/// EULAを表示する.
	/// </summary>
	public void OnPushedDisplay()
	{
		// Shows the EULA as a child of this dialog; its close callback returns the state to MAIN.
		mEULADialog = Util.CreateGameObject("EULADialog", gameObject).AddComponent< EULADialog >();
		mEULADialog.Init(EULADialog.MODE.ASCT);
		mEULADialog.SetCallback( new EULADialog.OnDialogClosed( OnEULADialogClosed ) );
		mState.Reset(STATE.WAIT, true);
	}

	public void OnEULADialogClosed( EULADialog.SELECT_ITEM item )
	{
		mState.Change(STATE.MAIN);
		mEULADialog = null;
	}
	
	/// <summary>ダイアログが開いた後に最初に呼ばれる
	/// 派生先では必要に応じてOverride
	/// </summary>
	override public void OnOpenFinished()
	{
		
	}

	/// <summary>ダイアログが閉じた時に最初に呼ばれる
	/// 派生先では必要に応じてOverride
	/// </summary>
	override public void OnCloseFinished()
	{
		// The owner's callback runs before the dialog's object is destroyed.
		if (mCallback != null)
		{
			mCallback();
		}
		// ポップアップを削除する。
		UnityEngine.Object.Destroy(gameObject);	
	}

	/// <summary>
	/// ダイアログを閉じる要求
	/// 派生先では必要に応じてOverride
	/// </summary>
	override public void Close()
	{
		base.Close();
	}

	/// <summary>
	/// バックキーが押された時の反応
	/// </summary>
	override public void OnBackKeyPress()
	{
		// The back key goes through the cancel guards, so it does nothing outside MAIN or while
		// busy.
		OnCancelPushed(null);
	}

	public void OnCancelPushed(GameObject go)
	{
		// busy中は押せない
		if( GetBusy() == true )
			return;
		// メインメニューの状態以外では押せない
		if( mState.GetStatus() != STATE.MAIN )
			return;
		
		// Saves the game before the store closes.
		mGame.Save();
		mGame.PlaySe( "SE_NEGATIVE" , -1);
		Close();
	}


	public delegate void OnDialogClosed();
	public delegate void OnAuthErrorClosed();
	/// <summary>
	/// ダイアログが閉じたことを通知したい人が呼ぶ
	/// </summary>
	public void SetClosedCallback(OnDialogClosed callback)
	{
		mCallback = callback;
	}

	private void ShowNetworkErrorDialog()
	{
		// The failing state is saved before parking in WAIT, because the close handler uses it to
		// choose the outcome.
		mPrevStateError = mState.GetStatus();
		mState.Reset(STATE.WAIT, true);
		
		mErrorDialog = Util.CreateGameObject("StoreError", ParentGameObject).AddComponent<ConfirmDialog>();
		string text = Localization.Get("Network_Error_Desc01") + Localization.Get("Network_ErrorTwo_Desc");
		mErrorDialog.Init(Localization.Get("Network_Error_Title"), text, ConfirmDialog.CONFIRM_DIALOG_STYLE.OK_ONLY, true);
		mErrorDialog.SetClosedCallback(new ConfirmDialog.OnDialogClosed(OnNetworkErrorDialogClosed));
	}
	
	private void OnNetworkErrorDialogClosed(ConfirmDialog.SELECT_ITEM i)
	{
		// A failure during auth closes the store. Gem count and segment profile failures go
		// straight to MAIN.
		switch( mPrevStateError )
		{
		case STATE.NETWORK_00:
		case STATE.NETWORK_00_1:
		case STATE.NETWORK_00_2:
			mGame.PlaySe( "SE_NEGATIVE" , -1);
			Close();
			break;
			
		default:
			mState.Change(STATE.MAIN);
			break;
		}
	}

	private void OnConnectErrorAuthRetry(int a_state)
	{
		// a_state is the int given to CreateConnectErrorDialog, so the failed step runs again.
		mState.Change((STATE)a_state);
	}
	
	private void OnConnectErrorAuthAbandon()
	{
		mGame.PlaySe( "SE_NEGATIVE" , -1);
		Close();
	}

	private void OnConnectErrorBuyItemRetry(int a_state)
	{
		mGame.ConnectRetryFlg = true;	//キャンセルした時のケア
		mState.Change((STATE)a_state);
	}
	
	private void OnConnectErrorBuyItemAbandon()
	{
		//buyの時に自動でリトライをするとStoreKitが自動キャンセルした時と同じ状態になる可能性がある(レジューム要求を送っていない状態。還元済み未消費はある)
		//そのため、abandon処理に入った際には自分がキャンセルしたか否かを示すフラグを立てておく。
		mGame.ConnectRetryFlg = false;
		mGame.PlaySe( "SE_NEGATIVE" , -1);
		Close();
	}

	private void OnConnectErrorSegmentRetry (int a_state)
	{
		mState.Change((STATE)a_state);
	}
	
	private void OnConnectErrorSegmentAbandon ()
	{
		mGame.PlaySe( "SE_NEGATIVE" , -1);
		Close();
	}

	/// <summary>
	/// Called from AUTHERROR_WAIT before the store closes, in place of the normal closed callback.
	/// </summary>
	public void SetAuthErrorClosedCallback(OnAuthErrorClosed callback)
	{
		mAuthErrorCallback = callback;
	}
}
