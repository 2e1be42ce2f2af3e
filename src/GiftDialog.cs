/*
 * Runs the three-tab gift dialog: RECEIVE lists presents to claim, SEND lists friends who can get
 * a heart, and RESCUE lists road-block, friend and stage-help requests. Button handlers on the
 * rows either apply a gift locally, save and rebuild the list, or start a Server or ServerIAP
 * request, store the row in mSelectedGiftItem and put mState in WAIT. The server event handlers
 * only write a NETWORK_xx_yy result into mState. On a later frame Update dispatches that result to
 * the matching success or fail method, which reads and clears mSelectedGiftItem, removes rows and
 * returns to MAIN. Start subscribes the four server events and OnDestroy removes them;
 * OnCloseFinished reports three flags through the closed callback.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// プレゼント一覧/送信ダイアログ.
/// </summary>
public class GiftDialog : DialogBase
{
	/// <summary>
	/// Copy of mState's status that Update refreshes each frame before it dispatches; it is public
	/// so other code can read it, and any value written to it is overwritten on the next Update.
	/// </summary>
	public GiftDialog.STATE StateStatus;
    /// <summary>
    /// Signature of the close notification; OnCloseFinished calls it with mStageOpenGiftReceived,
    /// mFriendHelpApply and mFriendHelpSuccess in that order.
    /// </summary>
    public delegate void OnDialogClosed(bool stageOpen, bool friendhelp, bool friendhelpSuccess); // コールバック

    /// <summary>
    /// Set by SetClosedCallback; while it is null, closing only destroys the dialog.
    /// </summary>
    private GiftDialog.OnDialogClosed mCallback = null;

    #region ダイアログの状況
    /// <summary>
    /// MAIN accepts button input, and WAIT blocks input while a request or popup is open. In each
    /// NETWORK_xx pair, _00 is the success result and _01 the failure result posted by a server
    /// handler: 00 is a single GiveGift, 01 is RegisterFriend, 02 is GiveGiftAll and 03 is the SC
    /// charge. LOGIN00 and LOGIN01 are the two SNS login steps driven by Update.
    /// </summary>
    public enum STATE // ダイアログの状況
    {
        /// <summary>
        /// The only state in which the tab, cancel and row buttons act, and in which Update polls
        /// pending SNS icons.
        /// </summary>
        MAIN = 0,
		WAIT,

        /// <summary>
        /// LOGIN00 starts the SNS login; its callback moves to LOGIN01, which fetches user info and
        /// then calls DoSNS again.
        /// </summary>
        NETWORK_LOGIN00,
        NETWORK_LOGIN01,
        /// <summary>
        /// Written by Server_OnGiveGift; handled by SendGiftSuccess or SendGiftFail.
        /// </summary>
        NETWORK_00_00,
        NETWORK_00_01,
        /// <summary>
        /// Written by Server_OnRegisterFriend; handled by SendRegisterFriendSuccess or
        /// SendRegisterFriendFail.
        /// </summary>
        NETWORK_01_00,
        NETWORK_01_01,
        /// <summary>
        /// Written by Server_OnGiveGiftAll; handled by SendGiftAllSuccess or SendGiftAllFail.
        /// </summary>
        NETWORK_02_00,
        NETWORK_02_01,
        /// <summary>
        /// Written by Server_OnBuySC; handled by ReceiveSCSuccess or ReceiveSCFail.
        /// </summary>
        NETWORK_03_00,
        NETWORK_03_01,
    };

    /// <summary>
    /// Starts in MAIN. Server handlers write results here with Reset, and Update reads the status
    /// once per frame, so a result posted from a callback is handled by the dialog's own Update
    /// rather than inside the callback.
    /// </summary>
    protected StatusManager<GiftDialog.STATE> mState = new StatusManager<GiftDialog.STATE>(GiftDialog.STATE.MAIN); // ダイアログの状況
	/// <summary>
	/// External override: Update applies any value other than WAIT with Change and then sets this
	/// back to WAIT. WAIT therefore doubles as "no override", and WAIT itself cannot be forced
	/// through this field.
	/// </summary>
	public GiftDialog.STATE OverwriteState = GiftDialog.STATE.WAIT;
    #endregion	

    /// <summary>
    /// Current tab. Start sets it to RECEIVE, BuildDialog may switch it from CheckShowGiftDialog,
    /// and ChangeMode writes the new tab after clearing the old tab's modified gifts.
    /// </summary>
    public GameMain.GiftUIMode Mode
    {
        get;
        set;
    }

    // プレゼントの一覧
    private SMVerticalListInfo mGiftItemListInfo = null;
    /// <summary>
    /// The visible list. ChangeMode destroys and rebuilds it on every tab switch and after a
    /// claimed gift, and Close destroys it. Handlers map a pressed button back to its row with
    /// FindListItem.
    /// </summary>
    private SMVerticalList mGiftItemList = null;
    /// <summary>
    /// Row that a pending server request belongs to. It is set before the request starts and read,
    /// then cleared, by the success or fail handler, which dereference it without a null check, so
    /// it must be set before any NETWORK state can be reached.
    /// </summary>
    private GiftListItem mSelectedGiftItem = null;
    /// <summary>
    /// Parent object for the list that ChangeMode builds, so each rebuilt list sits at the same
    /// place in the dialog.
    /// </summary>
    private GameObject mDialogCenter = null;

    // タブ
    private UIButton mTabButtonReceive = null; // 受信
    private UIButton mTabButtonSend = null; //送る
    private UIButton mTabButtonRescue = null; // 救出
    //ダイアログを出力
    private GetStampDialog mGetStampDialog = null;
    /// <summary>
    /// The stamp, partner select, partner confirm and result dialogs form a chain: each close
    /// handler destroys its dialog and may open the next or reopen the stamp dialog.
    /// </summary>
    private GrowupPartnerSelectDialog mGrowupDialog = null;
    private GrowupPartnerConfirmDialog mGrowupPartnerConfirmDialog = null;
    private GrowupResultDialog mGrowupResultDialog = null;
    //封筒表示アイコン
    private UISprite mAttentionReceive = null;
    /// <summary>
    /// "!" sprites on the tabs; CheckShowAttention sets whether they are visible and
    /// UpdateAttention bounces them.
    /// </summary>
    private UISprite mAttentionSend = null;
    private UISprite mAttentionRescue = null;
    /// <summary>
    /// Bounce phases in degrees. BuildDialog seeds them at 180, 90 and 0, and UpdateAttention
    /// advances them at 360 per second.
    /// </summary>
    private float mAttentionReceiveCount = 0f;
    private float mAttentionSendCount = 0f;
    private float mAttentionRescueCount = 0f;
    // セーブ
    private bool mAttentionSaveFlgReceive = false;
    private bool mAttentionSaveFlgSend = false;
    private bool mAttentionSaveFlgRescue = false;

    // フレンド全員に送る
    private UIButton mSendHeartAllFriend = null;
    /// <summary>
    /// Gray, inactive copy of the send-all graphic, shown in the SEND tab when no friend can
    /// receive a heart.
    /// </summary>
    private UISprite mNoSendHeartAllFriend = null;

    // SNSの参照
    private BIJSNS mSNS = null;
    /// <summary>
    /// Latest popup. OnConfirmDialogClosed and OnSNSErrorDialogClosed clear it.
    /// </summary>
    private ConfirmDialog mConfirmDialog = null;
    /// <summary>
    /// Counts DoSNS calls. If a second call finds the SNS still not logged in, SNSError is shown
    /// instead of another login attempt; nothing in this class resets the count.
    /// </summary>
    private int mSNSCallCount = 0;

    // 可動左右タブの情報把握
    private float mBasePosY = -29f;
    /// <summary>
    /// Tab graphic names, replaced by SetLayout with the portrait or landscape set.
    /// </summary>
    private string mImageTab0 = null;
    private string mImageTab1 = null;
    private string mImageTab2 = null;

    /// <summary>
    /// Becomes true when an accessory, companion, STAGE_OPEN or STAGE_OPEN_BUNDLE gift is claimed.
    /// BuildDialog resets it, and the close callback reports it.
    /// </summary>
    private bool mStageOpenGiftReceived = false;

    /// <summary>
    /// True once the player accepts an unexpired stage-help request, just before the dialog closes.
    /// </summary>
    private bool mFriendHelpApply = false;
    /// <summary>
    /// True once a STAGEHELP_RES gift has been applied, just before the dialog closes.
    /// </summary>
    private bool mFriendHelpSuccess = false;

    /// <summary>
    /// Shared icon manager taken from GameMain. Start raises its priority and OnDestroy lowers it
    /// again.
    /// </summary>
    private FBUserManager mFBUserManager = null;
    /// <summary>
    /// Rows included in the last send-all request. OnSendAllPushed clears it, SendHeartAll fills
    /// it, and SendGiftAllSuccess and SendGiftAllFail iterate it.
    /// </summary>
    private List<GiftListItem> mAllGiftItems = new List<GiftListItem>();
    /// <summary>
    /// One entry for each row whose sender icon was still LOADING when the row was built; Update's
    /// MAIN case polls the entries and swaps in the final icon.
    /// </summary>
    private List<IconCheckData> mIconCheckList = new List<IconCheckData>();

    #region ギフトを送る & どの相手から受信する
    // ギフト送信のサーバからの戻り値
    private void Server_OnGiveGift(int result, int code)
    {
        // Handler for Server.GiveGiftEvent, where result 0 means success. It only records the
        // outcome; SendGiftSuccess or SendGiftFail runs from Update. Heart sends, road-block
        // replies and DoSNS all share this pair of states.
        if (result == 0)
        {
            mState.Reset(STATE.NETWORK_00_00, true);
        }
        else
        {
            // The error code is shown first and the failure state queued after it, so
            // SendGiftFail's own popup follows on a later frame.
            Server.ShowErrorCode("Give Gift", code, ParentGameObject);

            mState.Reset(STATE.NETWORK_00_01, true);
        }
    }

    // 一括ギフト送信のサーバからの戻り値
    private void Server_OnGiveGiftAll(int result, int code)
    {
        // Handler for Server.GiveGiftAllEvent. It routes to NETWORK_02_00 or NETWORK_02_01, which
        // Update hands to SendGiftAllSuccess or SendGiftAllFail.
        if (result == 0)
        {
            mState.Reset(STATE.NETWORK_02_00, true);
        }
        else
        {
            Server.ShowErrorCode("Give GiftAll", code, ParentGameObject);

            mState.Reset(STATE.NETWORK_02_01, true);
        }
    }


    // フレンド登録のサーバからの戻り値
    private void Server_OnRegisterFriend(int result, int code)
    {
        // Handler for Server.RegisterFriendEvent. Success queues NETWORK_01_00, and
        // SendRegisterFriendSuccess then reuses the single-gift success path.
        if (result == 0)
        {
            mState.Reset(STATE.NETWORK_01_00, true);
        }
        else
        {
            Server.ShowErrorCode("Register Friensd", code, ParentGameObject);

            // A full friend list is handled here instead of through the fail state. A CLOSEBUTTON
            // popup is shown and the state is held at WAIT until OnConfirmDialogClosed returns it
            // to MAIN; the row stays in the list and mSelectedGiftItem keeps its value.
            if (code == (int)Server.ErrorCode.FRIEND_LIST_FULL)
            {
                mConfirmDialog = Util.CreateGameObject("LimitFriendDialog", this.gameObject).AddComponent<ConfirmDialog>();
                mConfirmDialog.Init(Localization.Get("Approval_Friend_Title"), Localization.Get("Friend_Request_Result_Full"),
                                    ConfirmDialog.CONFIRM_DIALOG_STYLE.CLOSEBUTTON,
                                    true);

                mConfirmDialog.SetClosedCallback(OnConfirmDialogClosed);
                mState.Reset(STATE.WAIT, false);
            }
            else
            {
                mState.Reset(STATE.NETWORK_01_01, true);
            }
        }
    }


    // SC受け取りのサーバからの戻り値
    private void Server_OnBuySC(int result, object res_obj)
    {
        // The as-cast yields null when the response is missing or of another type; null is treated
        // as a failure on both branches.
        SCChargeResponse resObj = res_obj as SCChargeResponse;

        if (result == 0)
        {
            // Success with a body writes the server time and both amounts into the player, mc with
            // true and sc with false, then queues NETWORK_03_00. Success without a body queues the
            // failure state.
            if (resObj != null)
            {
                int mainSc = resObj.mc;
                int freeSc = resObj.sc;
                long serverTime = resObj.server_time;

                mGame.mPlayer.ServerTime = serverTime;
                mGame.mPlayer.SetDollar(mainSc, true);
                mGame.mPlayer.SetDollar(freeSc, false);

                mState.Reset(STATE.NETWORK_03_00, true);
            }
            else
            {
                mState.Reset(STATE.NETWORK_03_01, true);
            }
        }
        else
        {
            if (resObj != null)
            {
                // Keeps the response's error code; ReceiveSCFail sets the field back to -1.
                mReceiveSCErrorCode = resObj.code;
            }

            mState.Reset(STATE.NETWORK_03_01, true);
        }
    }
    #endregion

    #region Callback
    // フレンド登録成功したとき
    private void SendRegisterFriendSuccess()
    {
        // Sets AddedNewFriend, then shares SendGiftSuccess; with sendCategory FRIEND_RES set by
        // OnApplyPushed, that removes the answered friend request from the player's gifts.
        mGame.AddedNewFriend = true;
        SendGiftSuccess();
    }
    // フレンド登録失敗したとき
    private void SendRegisterFriendFail()
    {
        // Shares SendGiftFail; because sendCategory is FRIEND_RES, the popup uses
        // Gift_Friend_Error_Desc.
        SendGiftFail();
    }
    // SC受け取り成功したとき
    private void ReceiveSCSuccess()
    {
        // Runs from Update on NETWORK_03_00 with the row set in OnReceiveGiftPushed. Only a
        // CONSUME gift of kind SUB_CURRENCY is removed from the player's gifts; any other category
        // or kind is only logged, but its row is still removed from the list.
        GiftListItem giftItem = mSelectedGiftItem;
        int sendCategory = giftItem.sendCategory;
        int sendkind = giftItem.sendkind;

        switch ((Def.ITEM_CATEGORY)sendCategory)
        {
        case Def.ITEM_CATEGORY.CONSUME:
            if (sendkind == (int)Def.CONSUME_ID.SUB_CURRENCY)
            {
                BIJLog.I("Recieve SC succeed.");
                mGame.mPlayer.RemoveGift(giftItem.gift);
            }
            else
            {
                BIJLog.W("ERROR!! Recieve SC succeed. : " + (Def.ITEM_CATEGORY)sendCategory + "  " + (Def.CONSUME_ID)sendkind);
            }
            break;
        default:
            BIJLog.W("ERROR!! Recieve SC succeed. : " + (Def.ITEM_CATEGORY)sendCategory);
            break;
        }
        // The selection is cleared before the row is removed, so no later handler acts on the
        // finished row.
        mSelectedGiftItem = null;
        mGiftItemList.RemoveListItem(giftItem);

        switch ((Def.ITEM_CATEGORY)sendCategory)
        {
        case Def.ITEM_CATEGORY.CONSUME:
            if (giftItem.gift == null)
            {
                BIJLog.W("RecieveSCSuccess not gift.");
            }
            break;
        }

        // The currency and gift changes are saved before the state returns to MAIN, which
        // re-enables the buttons.
        mGame.Save();
        mState.Change(STATE.MAIN);
    }

    // SC受け取り失敗したとき
    private void ReceiveSCFail()
    {
        // Runs from Update on NETWORK_03_01, or directly when ServerIAP.SubcurrencyCharge returns
        // false. Every branch picks the same generic message and only the log text differs.
        GiftListItem giftItem = mSelectedGiftItem;
        int sendCategory = giftItem.sendCategory;
        int sendkind = giftItem.sendkind;
        string message;

        switch ((Def.ITEM_CATEGORY)sendCategory)
        {
		case Def.ITEM_CATEGORY.CONSUME:
			if (sendkind == (int)Def.CONSUME_ID.SUB_CURRENCY)
			{
                BIJLog.W("Recieve SC failed.");
                message = string.Format(Localization.Get("Gift_Generic_Error_Desc"));
			}
            else
            {
                BIJLog.W("ERROR!! Recieve SC failed. : " + (Def.ITEM_CATEGORY)sendCategory + "  " + (Def.CONSUME_ID)sendkind);
                message = string.Format(Localization.Get("Gift_Generic_Error_Desc"));
            }
			break;
		default:
            BIJLog.W("ERROR!! Recieve SC failed. : " + (Def.ITEM_CATEGORY)sendCategory);
			message = string.Format(Localization.Get("Gift_Generic_Error_Desc"));
			break;
        }

        // Clears the code stored by Server_OnBuySC so the next charge starts from -1.
        mReceiveSCErrorCode = -1;

        mSelectedGiftItem = null;
        // Only the row is removed; the gift stays in the player's Gifts, so a later ChangeMode
        // rebuild lists it again if CheckCorrectReceiveGiftItem still accepts it.
        mGiftItemList.RemoveListItem(giftItem);
        giftItem = null;

        // WAIT and the hidden list block input while the popup is open; OnConfirmDialogClosed
        // shows the list and returns to MAIN.
        mState.Reset(STATE.WAIT, true);
        EnableList(false);

        // The popup is parented to this dialog's parent rather than the dialog itself, and given a
        // depth 70 above mBaseDepth so it draws over the rows.
        GameObject parentObj = this.gameObject.transform.parent.gameObject;
        mConfirmDialog = Util.CreateGameObject("ConfirmDialog", parentObj).AddComponent<ConfirmDialog>();
        mConfirmDialog.Init(Localization.Get("Gift_Error_Title"),
                            message,
                            ConfirmDialog.CONFIRM_DIALOG_STYLE.CLOSE_ONLY,
                            true);

        mConfirmDialog.SetClosedCallback(OnConfirmDialogClosed);
        mConfirmDialog.SetBaseDepth(mBaseDepth + 70);
    }

    // ギフト送信成功したとき
    private void SendGiftSuccess()
    {
        // Runs from Update on NETWORK_00_00, and through SendRegisterFriendSuccess. The first
        // switch only logs, and the second applies the effects. itemId comes from the attached
        // gift when one exists; for a heart sent from the SEND tab, OnSendGiftPushed attaches a
        // gift whose ItemID is MESSAGE0.
        GiftListItem giftItem = mSelectedGiftItem;
        int sendCategory = giftItem.sendCategory;
        int sendkind = giftItem.sendkind;
        int itemId = 0;

        if (giftItem.gift != null)
        {
            itemId = giftItem.gift.Data.ItemID;
        }

        switch ((Def.ITEM_CATEGORY)sendCategory)
        {
        case Def.ITEM_CATEGORY.CONSUME:
            if( sendkind == (int)Def.CONSUME_ID.HEART || sendkind == (int)Def.CONSUME_ID.HEART_EX )
            {
                BIJLog.I("Send heart succeed.");
            }
            else
            {
                BIJLog.I("Send reply succeed. : " + (Def.ITEM_CATEGORY)sendCategory + "  " + (Def.CONSUME_ID)sendkind);
            }
            break;
        case Def.ITEM_CATEGORY.FRIEND_RES:
            BIJLog.I("Send friend apply reply succeed.");
            break;
        case Def.ITEM_CATEGORY.ROADBLOCK_RES:
            BIJLog.I("Send roadblock reply succeed.");
            break;
        case Def.ITEM_CATEGORY.STAGEHELP_RES:
            BIJLog.I("Send stagehelp reply succeed.");
            break;
        case Def.ITEM_CATEGORY.PRESENT_HEART:
            BIJLog.I("Send heart succeed.");
            break;
        default:
            BIJLog.I("Send reply succeed. : " + (Def.ITEM_CATEGORY)sendCategory);
            break;
        }

        mSelectedGiftItem = null;
        // The row leaves the list before the effects are applied; the local giftItem still holds
        // the gift and friend data used below.
        mGiftItemList.RemoveListItem(giftItem);


        // CONSUME records a heart achievement for the friend. FRIEND_RES and STAGEHELP_RES remove
        // the answered request, and ROADBLOCK_RES also records a road-block achievement for the
        // sender. PRESENT_HEART marks the friend as sent to, records the achievement and reports
        // one send to ServerCram with a last argument of 0, where the send-all path passes 1.
        switch ((Def.ITEM_CATEGORY)sendCategory)
        {
		case Def.ITEM_CATEGORY.CONSUME:
			if( giftItem.friend != null )
			{
                int friend_uuid = giftItem.friend.Data.UUID;
                mGame.AchievementFriendHeart(friend_uuid);
			}
			else
			{
				BIJLog.W("OnNetwork_SendGiftSuccess not friends.");
			}
			break;
		case Def.ITEM_CATEGORY.FRIEND_RES:
            if (giftItem.gift != null)
            {
                mGame.mPlayer.RemoveGift(giftItem.gift);
            }
            else
            {
                BIJLog.W("OnNetwork_SendGiftSuccess not gift.");
            }
            break;
        case Def.ITEM_CATEGORY.ROADBLOCK_RES:
            if (giftItem.gift != null)
            {
                int from_uuid = giftItem.gift.Data.FromID;

                mGame.AchievementFriendRoadblock(from_uuid);
                mGame.mPlayer.RemoveGift(giftItem.gift);
            }
            else
            {
                BIJLog.W("OnNetwork_SendGiftSuccess not gift.");
            }
            break;
        case Def.ITEM_CATEGORY.STAGEHELP_RES:
            if (giftItem.gift != null)
            {
                mGame.mPlayer.RemoveGift(giftItem.gift);
            }
            else
            {
                BIJLog.W("OnNetwork_SendGiftSuccess not gift.");
            }
            break;

        case Def.ITEM_CATEGORY.PRESENT_HEART:
            // friend is dereferenced without a check; PRESENT_HEART rows come from
            // OnSendGiftPushed, which only runs on SEND-tab rows built from friends.
            mGame.mPlayer.UpdateSendHeart(giftItem.friend.Data.UUID);
            mGame.AchievementFriendHeart(giftItem.friend.Data.UUID);
            int friendCount = mGame.mPlayer.Friends.Count;
            ServerCram.SendGiftITEM(friendCount, sendkind, itemId, 0);
            break;
        }

        // Saves before returning to MAIN so the removed gifts and sent-heart records persist.
        mGame.Save();
        mState.Change(STATE.MAIN);
    }

    // ギフト送信失敗したとき
    private void SendGiftFail()
    {
        // Runs from Update on NETWORK_00_01, or directly when a Server call returns false. The
        // message is chosen by sendCategory; for example ROADBLOCK_RES gives
        // Gift_RoadBlock_Error_Desc, and a CONSUME heart gives Gift_Heart_Error_Desc.
        GiftListItem giftItem = mSelectedGiftItem;
        int sendCategory = giftItem.sendCategory;
        int sendkind = giftItem.sendkind;
        string message;

        switch ((Def.ITEM_CATEGORY)sendCategory)
        {
        case Def.ITEM_CATEGORY.CONSUME:
            if (sendkind == (int)Def.CONSUME_ID.HEART || sendkind == (int)Def.CONSUME_ID.HEART_EX)
            {
                BIJLog.I("Send heart failed.");
                message = string.Format(Localization.Get("Gift_Heart_Error_Desc"));
            }
            else
            {
                BIJLog.I("Send reply failed. : " + (Def.ITEM_CATEGORY)sendCategory + "  " + (Def.CONSUME_ID)sendkind);
                message = string.Format(Localization.Get("Gift_Generic_Error_Desc"));
            }
            break;
        case Def.ITEM_CATEGORY.FRIEND_RES:
            BIJLog.I("Send friend apply reply failed.");
            message = string.Format(Localization.Get("Gift_Friend_Error_Desc"));
            break;
        case Def.ITEM_CATEGORY.ROADBLOCK_RES:
            BIJLog.I("Send roadblock reply failed.");
            message = string.Format(Localization.Get("Gift_RoadBlock_Error_Desc"));
            break;
        case Def.ITEM_CATEGORY.STAGEHELP_RES:
            BIJLog.I("Send stagehelp reply failed.");
            message = string.Format(Localization.Get("Gift_FriendHelp_Error_Desc"));
            break;
        case Def.ITEM_CATEGORY.PRESENT_HEART:
            BIJLog.I("Send heart failed.");
            message = string.Format(Localization.Get("Gift_Heart_Error_Desc"));
            break;
        default:
            BIJLog.I("Send reply failed. : " + (Def.ITEM_CATEGORY)sendCategory);
            message = string.Format(Localization.Get("Gift_Generic_Error_Desc"));
            break;
        }

        mSelectedGiftItem = null;
        // The row is removed even though the send failed; the player's gift is kept, so a later
        // tab rebuild can list it again.
        mGiftItemList.RemoveListItem(giftItem);
        giftItem = null;

        // Same pattern as ReceiveSCFail: input is blocked and the list hidden until
        // OnConfirmDialogClosed returns to MAIN.
        mState.Reset(STATE.WAIT, true);
        EnableList(false);

        GameObject parentObj = this.gameObject.transform.parent.gameObject;
        mConfirmDialog = Util.CreateGameObject("ConfirmDialog", parentObj).AddComponent<ConfirmDialog>();
        mConfirmDialog.Init(Localization.Get("Gift_Error_Title"),
                            message,
                            ConfirmDialog.CONFIRM_DIALOG_STYLE.CLOSE_ONLY,
                            true);

        mConfirmDialog.SetClosedCallback(OnConfirmDialogClosed);
        mConfirmDialog.SetBaseDepth(mBaseDepth + 70);
    }

    // 一括ギフト送信成功したとき
    private void SendGiftAllSuccess()
    {
        // Runs from Update on NETWORK_02_00. mSelectedGiftItem is the row that SendHeartAll
        // builds, with sendCategory PRESENT_HEART, so the PRESENT_HEART branches below run and
        // ServerCram gets one report for the whole batch, flagged 1.
        GiftListItem giftItem = mSelectedGiftItem;
        int sendCategory = giftItem.sendCategory;
        int sendkind = giftItem.sendkind;
        int itemId = 0;

        if (giftItem.gift != null)
        {
            itemId = giftItem.gift.Data.ItemID;
        }

        switch ((Def.ITEM_CATEGORY)sendCategory)
        {
        case Def.ITEM_CATEGORY.CONSUME:
            if (sendkind == (int)Def.CONSUME_ID.HEART || sendkind == (int)Def.CONSUME_ID.HEART_EX)
            {
                BIJLog.I("Send heart succeed.");
            }
            else
            {
                BIJLog.I("Send reply succeed. : " + (Def.ITEM_CATEGORY)sendCategory + "  " + (Def.CONSUME_ID)sendkind);
            }
            break;
        case Def.ITEM_CATEGORY.FRIEND_RES:
            BIJLog.I("Send friend apply reply succeed.");
            break;
        case Def.ITEM_CATEGORY.ROADBLOCK_RES:
            BIJLog.I("Send roadblock reply succeed.");
            break;
        case Def.ITEM_CATEGORY.STAGEHELP_RES:
            BIJLog.I("Send stagehelp reply succeed.");
            break;
        case Def.ITEM_CATEGORY.PRESENT_HEART:
            BIJLog.I("Send heart succeed.");
            int friendCount = mGame.mPlayer.Friends.Count;
            ServerCram.SendGiftITEM(friendCount, sendkind, itemId, 1);
            break;
        default:
            BIJLog.I("Send reply succeed. : " + (Def.ITEM_CATEGORY)sendCategory);
            break;
        }

        mSelectedGiftItem = null;
        // Each batched row is removed and gets its per-friend effects. For example, sending to
        // three friends gives three UpdateSendHeart and three AchievementFriendHeart calls, but
        // only one ServerCram report above.
        for (int i = 0; i < mAllGiftItems.Count; i++)
        {
            GiftListItem rowItem = mAllGiftItems[i];

            mGiftItemList.RemoveListItem(rowItem);

            switch ((Def.ITEM_CATEGORY)sendCategory)
            {
            case Def.ITEM_CATEGORY.CONSUME:
                if (rowItem.friend != null)
                {
                    int friend_uuid = rowItem.friend.Data.UUID;
                    mGame.AchievementFriendHeart(friend_uuid);
                    mGame.mPlayer.UpdateSendHeart(friend_uuid);
                }
                else
                {
                    BIJLog.W("OnNetwork_SendGiftSuccess not friends.");
                }
                break;
            case Def.ITEM_CATEGORY.FRIEND_RES:
                if (rowItem.gift != null)
                {
                    mGame.mPlayer.RemoveGift(rowItem.gift);
                }
                else
                {
                    BIJLog.W("OnNetwork_SendGiftSuccess not gift.");
                }
                break;
            case Def.ITEM_CATEGORY.ROADBLOCK_RES:
                if (rowItem.gift != null)
                {
                    int from_uuid = rowItem.gift.Data.FromID;

                    mGame.AchievementFriendRoadblock(from_uuid);
                    mGame.mPlayer.RemoveGift(rowItem.gift);
                }
                else
                {
                    BIJLog.W("OnNetwork_SendGiftSuccess not gift.");
                }
                break;
            case Def.ITEM_CATEGORY.STAGEHELP_RES:
                if (giftItem.gift != null)
                {
                    mGame.mPlayer.RemoveGift(giftItem.gift);
                }
                else
                {
                    BIJLog.W("OnNetwork_SendGiftSuccess not gift.");
                }
                break;

            case Def.ITEM_CATEGORY.PRESENT_HEART:
                // friend is dereferenced without a check; rows in mAllGiftItems come from the SEND
                // list, whose rows are built from friends.
                mGame.mPlayer.UpdateSendHeart(rowItem.friend.Data.UUID);
                mGame.AchievementFriendHeart(rowItem.friend.Data.UUID);
                break;
            }
        }

        // One save covers the whole batch before the state returns to MAIN.
        mGame.Save();
        mState.Change(STATE.MAIN);
    }

    private void SendGiftAllFail()
    {
        // Runs from Update on NETWORK_02_01, or directly when GiveGiftAll returns false. It uses
        // the same message table as SendGiftFail.
        GiftListItem giftItem = mSelectedGiftItem;
        int sendCategory = giftItem.sendCategory;
        int sendkind = giftItem.sendkind;
        string message;

        switch ((Def.ITEM_CATEGORY)sendCategory)
        {
        case Def.ITEM_CATEGORY.CONSUME:
            if (sendkind == (int)Def.CONSUME_ID.HEART || sendkind == (int)Def.CONSUME_ID.HEART_EX)
            {
                BIJLog.I("Send heart failed.");
                message = string.Format(Localization.Get("Gift_Heart_Error_Desc"));
            }
            else
            {
                BIJLog.I("Send reply failed. : " + (Def.ITEM_CATEGORY)sendCategory + "  " + (Def.CONSUME_ID)sendkind);
                message = string.Format(Localization.Get("Gift_Generic_Error_Desc"));
            }
            break;
        case Def.ITEM_CATEGORY.FRIEND_RES:
            BIJLog.I("Send friend apply reply failed.");
            message = string.Format(Localization.Get("Gift_Friend_Error_Desc"));
            break;
        case Def.ITEM_CATEGORY.ROADBLOCK_RES:
            BIJLog.I("Send roadblock reply failed.");
            message = string.Format(Localization.Get("Gift_RoadBlock_Error_Desc"));
            break;
        case Def.ITEM_CATEGORY.STAGEHELP_RES:
            BIJLog.I("Send stagehelp reply failed.");
            message = string.Format(Localization.Get("Gift_FriendHelp_Error_Desc"));
            break;
        case Def.ITEM_CATEGORY.PRESENT_HEART:
            BIJLog.I("Send heart failed.");
            message = string.Format(Localization.Get("Gift_Heart_Error_Desc"));
            break;
        default:
            BIJLog.I("Send reply failed. : " + (Def.ITEM_CATEGORY)sendCategory);
            message = string.Format(Localization.Get("Gift_Generic_Error_Desc"));
            break;
        }

        mSelectedGiftItem = null;
        // Every batched row leaves the list even on failure; the list is only rebuilt on the next
        // ChangeMode. mAllGiftItems is left as is and cleared by the next OnSendAllPushed.
        for (int i = 0; i < mAllGiftItems.Count; i++)
        {
            GiftListItem rowItem = mAllGiftItems[i];
            mGiftItemList.RemoveListItem(rowItem);
        }
        giftItem = null;

        mState.Reset(STATE.WAIT, true);
        EnableList(false);

        GameObject parentObj = this.gameObject.transform.parent.gameObject;
        mConfirmDialog = Util.CreateGameObject("ConfirmDialog", parentObj).AddComponent<ConfirmDialog>();
        mConfirmDialog.Init(Localization.Get("Gift_Error_Title"),
                            message,
                            ConfirmDialog.CONFIRM_DIALOG_STYLE.CLOSE_ONLY,
                            true);

        mConfirmDialog.SetClosedCallback(OnConfirmDialogClosed);
        mConfirmDialog.SetBaseDepth(mBaseDepth + 70);
    }

    // フレンド申請への返答をサーバーに送る
    private void Network_ResponseFriendRequest(GiftListItem a_item)
    {             
        // A false return from Server.RegisterFriend means no request is pending, so the failure is
        // handled at once; otherwise the result arrives through Server_OnRegisterFriend. The
        // caller sets mSelectedGiftItem beforehand.
        int from_uuid = a_item.gift.Data.FromID;
        if (Server.RegisterFriend(from_uuid) == false)
        {
            BIJLog.I("Server.GiveGift failed (FRIEND_RES).");
            SendRegisterFriendFail();
        }
    }

    // ロードブロック依頼への返答をサーバーに送る
    private void Network_ResponseRoadBlockRequest(GiftListItem a_item)
    {
        // Builds a ROADBLOCK_RES reply addressed to the requester that echoes the request's
        // ItemKind and ItemID, with quantity 1 and the player's nickname as the message. The
        // result comes back through Server_OnGiveGift.
        int from_uuid = a_item.gift.Data.FromID;
        GiftItemData itemData = new GiftItemData();
        itemData.FromID = mGame.mPlayer.UUID;
        itemData.Message = mGame.mPlayer.NickName;
        itemData.ItemCategory = (int)Def.ITEM_CATEGORY.ROADBLOCK_RES;
        itemData.ItemKind = a_item.gift.Data.ItemKind;
        itemData.ItemID = a_item.gift.Data.ItemID;
        itemData.Quantity = 1;
        if (Server.GiveGift(itemData, from_uuid) == false)
        {
            BIJLog.I("Server.GiveGift failed (ROADBLOCK_RES).");
            SendGiftFail();
        }
    }

    private void DoSNS(BIJSNS _sns)
    {
        // Counted before anything else. The first call without a login moves to NETWORK_LOGIN00;
        // after the login and user-info steps, Update calls DoSNS again, and if the SNS is still
        // not logged in, the count of 2 sends the flow to SNSError.
        ++mSNSCallCount;
        try
        {
            // WAIT is entered first so no button acts during the login round trip.
            mState.Reset(STATE.WAIT, true);
            mSNS = _sns;

            // if login is required and not logged in.
            if (_sns.IsOpEnabled(BIJSNS.Operation.JOB_GIFT) &&
                !_sns.IsLogined())
            {
                if (2 <= mSNSCallCount)
                {
                    SNSError(_sns);
                    return;
                }

                BIJLog.W("Logged in firstly: " + _sns);
                mState.Change(STATE.NETWORK_LOGIN00);
                return;
            }

 			// Once logged in, sends the road-block reply for mSelectedGiftItem with
 			// mOptions.FbName as the message and ItemID 0, whereas
 			// Network_ResponseRoadBlockRequest uses the nickname and the original ItemID.
 			// mSelectedGiftItem must already be set.
 			GiftItemData itemData = new GiftItemData();
			itemData.FromID = mGame.mPlayer.UUID;
			itemData.Message = mGame.mOptions.FbName;
			int targetUserUUID = mSelectedGiftItem.gift.Data.FromID;
			itemData.ItemCategory = (int)Def.ITEM_CATEGORY.ROADBLOCK_RES;
			itemData.ItemKind = mSelectedGiftItem.gift.Data.ItemKind;
			itemData.ItemID = 0;
			if (!Server.GiveGift(itemData, targetUserUUID))
			{
				BIJLog.I("Server.GiveGift failed (ROADBLOCK_RES).");
				SendGiftFail();
			}
        }
        catch (Exception e)
        {
            // Any exception returns to MAIN with only a log entry and no popup.
            BIJLog.W("Login failed by: " + _sns, e);
            mState.Change(STATE.MAIN);
            return;
        }
    }

    // SNSエラー時
    private bool SNSError(BIJSNS _sns)
    {
        // Always returns true. Input is blocked and the list hidden; the message formats
        // SNS_Login_Error_Desc with the localized "SNS_" + Kind name, and closing the popup goes
        // to OnSNSErrorDialogClosed.
        mState.Reset(STATE.WAIT, true);
        EnableList(false);

        GameObject parentObj = this.gameObject.transform.parent.gameObject;
        mConfirmDialog = Util.CreateGameObject("ConfirmDialog", parentObj).AddComponent<ConfirmDialog>();
        string message = string.Format(Localization.Get("SNS_Login_Error_Desc"), Localization.Get("SNS_" + _sns.Kind));
        mConfirmDialog.Init(Localization.Get("SNS_Login_Error_Title"), message,
                            ConfirmDialog.CONFIRM_DIALOG_STYLE.CLOSE_ONLY,
                            true);

        mConfirmDialog.SetClosedCallback(OnSNSErrorDialogClosed);
        mConfirmDialog.SetBaseDepth(mBaseDepth + 70);
        return true;
    }
    private void OnSNSErrorDialogClosed(ConfirmDialog.SELECT_ITEM item)
    {
        // Same reset as OnConfirmDialogClosed, kept as a separate callback for the SNS error
        // popup.
        EnableList(true);
        mConfirmDialog = null;
        mState.Change(STATE.MAIN);
    }

	/// <summary>
	/// -1 means no stored code; Server_OnBuySC writes a failure code here and ReceiveSCFail resets
	/// it.
	/// </summary>
	private int mReceiveSCErrorCode = -1;
    #endregion

    /// <summary>
    /// 開始
    /// </summary>
    public override void Start()
    {
        // Mode starts as RECEIVE; BuildDialog then chooses the tab from CheckShowGiftDialog.
        Mode = GameMain.GiftUIMode.RECEIVE;

        // Subscribes to events on the Server and ServerIAP types; OnDestroy removes the same four
        // handlers so a destroyed dialog receives no more results.
        Server.GiveGiftEvent += Server_OnGiveGift;
        Server.RegisterFriendEvent += Server_OnRegisterFriend;
        Server.GiveGiftAllEvent += Server_OnGiveGiftAll;
        ServerIAP.SubcurrencyChargeEvent += Server_OnBuySC;

        if (Mode == GameMain.GiftUIMode.NONE)
        {
            Mode = GameMain.GiftUIMode.RECEIVE;
        }

        // Raises the shared icon manager's priority while the dialog exists; OnDestroy lowers it.
        mFBUserManager = GameMain.Instance.mFbUserMngGift;
        mFBUserManager.SetPriority(true);

		base.Start();
	}

	/// <summary>
	/// 破棄
	/// </summary>
	public override void OnDestroy()
	{
		// Removes exactly the handlers that Start added.
		Server.GiveGiftEvent -= Server_OnGiveGift;
		Server.RegisterFriendEvent -= Server_OnRegisterFriend;
		Server.GiveGiftAllEvent -= Server_OnGiveGiftAll;
		ServerIAP.SubcurrencyChargeEvent -= Server_OnBuySC;

        // Restores the priority that Start raised on the shared manager.
        mFBUserManager.SetPriority(false);

		base.OnDestroy();
	}

    /// <summary>
    /// アップデート
    /// </summary>
	public override void Update()
	{
		// The base update runs first, so GetBusy below reflects this frame's base state.
		base.Update();

		// Applies an external state request once, then clears it; see OverwriteState.
		if (OverwriteState != STATE.WAIT )
		{
			mState.Change(OverwriteState);
			OverwriteState = STATE.WAIT;
		}

        // The switch below uses this snapshot even if a handler changes mState during the frame.
        StateStatus = mState.GetStatus();

		// While the base dialog is busy, only mState advances; there is no dispatch, icon polling
		// or bounce.
		if (GetBusy())
		{
			mState.Update();
			return;
		}

		switch (StateStatus)
		{
		case STATE.MAIN:
            #region アイコンを更新する
            // Rows whose SNS icon was still loading are polled here until the icon manager reports
            // success or failure. A row destroyed since (a tab switch or a rebuilt list) is dropped.
            if (mIconCheckList.Count > 0)
            {
                // The ICON atlas is loaded only on frames that have pending icon checks.
                BIJImage imageData = ResourceManager.LoadImage("ICON").Image;
                int depth = mBaseDepth + 5;

                // Iterates backwards so RemoveAt does not shift entries that have not been visited
                // yet.
                for (int i = mIconCheckList.Count - 1; i >= 0; i--)
                {
                    IconCheckData checkData = mIconCheckList[i];
                    // Unity's overloaded null check is true for a destroyed sprite, so entries for
                    // rows removed by a rebuild are dropped here.
                    if (checkData.boardImage == null)
                    {
                        mIconCheckList.RemoveAt(i);
                        continue;
                    }
                    FBUserData.STATE state = mFBUserManager.GetIconStatus(checkData.uuid);

                    // DEFAULT and LOADING keep the entry for the next frame; only a settled state
                    // replaces the placeholder.
                    if (state == FBUserData.STATE.SUCCESS || state == FBUserData.STATE.FAILURE)
                    {
                        if (checkData.loadingIcon != null)
                        {
                            Destroy(checkData.loadingIcon);
                        }
                        // With a texture, the row gets a 65x65 picture with a companion badge;
                        // without one, the default SNS sprite with the same badge.
                        Texture2D tex = mFBUserManager.GetIcon(checkData.uuid);
                        if (tex != null)
                        {
                            UITexture iconTexture = Util.CreateGameObject("Icon", checkData.boardImage.gameObject).AddComponent<UITexture>();
                            iconTexture.depth = (depth + 2);
                            iconTexture.transform.localPosition = new Vector3(-175f, -30f, 0f);
                            iconTexture.mainTexture = tex;
                            iconTexture.SetDimensions(65, 65);
                            // Icon IDs from 10000 up carry a companion index offset by 10000:
                            // 10003 gives companion 3, and an index past the companion table falls
                            // back to 0.
                            int iconId = checkData.iconid - 10000;
                            if (iconId >= mGame.mCompanionData.Count)
                            {
                                iconId = 0;
                            }
                            string charaIconName = mGame.mCompanionData[iconId].iconName;
                            UISprite charaIcon = Util.CreateSprite("CharaIcon", iconTexture.gameObject, imageData);
                            Util.SetSpriteInfo(charaIcon, charaIconName, depth + 4, new Vector3(32f, 28f, 0f), Vector3.one, false);
                            charaIcon.SetDimensions(50, 50);
                        }
                        else
                        {
                            string iconName = "icon_chara_facebook";
                            UISprite board = Util.CreateSprite("Icon", checkData.boardImage.gameObject, imageData);
                            Util.SetSpriteInfo(board, iconName, depth + 2, new Vector3(-175f, -30f, 0f), Vector3.one, false);
                            board.SetDimensions(65, 65);

                            int iconId = checkData.iconid - 10000;
                            if (iconId >= mGame.mCompanionData.Count)
                            {
                                iconId = 0;
                            }
                            string charaIconName = mGame.mCompanionData[iconId].iconName;
                            UISprite charaIcon = Util.CreateSprite("CharaIcon", board.gameObject, imageData);
                            Util.SetSpriteInfo(charaIcon, charaIconName, depth + 4, new Vector3(32f, 28f, 0f), Vector3.one, false);
                            charaIcon.SetDimensions(50, 50);
                        }
                        mIconCheckList.RemoveAt(i);
                    }
                }
            }
            #endregion
			break;
		case STATE.WAIT:
			break;
        case STATE.NETWORK_LOGIN00:
            // WAIT is entered before Login so the request is sent only once. The callback moves to
            // LOGIN01 on success; on failure it clears the stored SNS ID and name, saves the
            // options if they changed and shows SNSError.
            mState.Change(STATE.WAIT);
            {
                BIJSNS _sns = mSNS;
                _sns.Login(delegate(BIJSNS.Response res, object userdata)
                {
                    if (res != null && res.result == 0)
                    {
                        mState.Change(STATE.NETWORK_LOGIN01);
                    }
                    else
                    {
                        if (GameMain.UpdateOptions(_sns, string.Empty, string.Empty))
                        {
                            mGame.SaveOptions();
                        }
                        SNSError(_sns);
                    }
                }, null);
            }
            break;
		case STATE.NETWORK_LOGIN01:
			// WAIT again before GetUserInfo. On success the SNS user's ID and name go into the
			// options, and both social and friend fetch times are set to
			// DateTimeUtil.UnixLocalTimeEpoch. Exceptions are swallowed, and DoSNS runs either way
			// to send the reply or report the error.
			mState.Change(STATE.WAIT);
            {
                BIJSNS _sns = mSNS;
                _sns.GetUserInfo(null, delegate(BIJSNS.Response res, object userdata)
                {
                    try
                    {
                        if (res != null && res.result == 0)
                        {
                            IBIJSNSUser user = res.detail as IBIJSNSUser;
                            BIJLog.I(string.Empty + _sns.Kind + " Login: " + user);
                            if (GameMain.UpdateOptions(_sns, user.ID, user.Name))
                            {
                                mGame.SaveOptions();
                            }
                            mGame.mPlayer.Data.LastGetSocialTime = DateTimeUtil.UnixLocalTimeEpoch;
                            mGame.mPlayer.Data.LastGetFriendTime = DateTimeUtil.UnixLocalTimeEpoch;
                        }
                    }
                    catch (Exception)
                    {
                    }
                    DoSNS(_sns);
                }, null);
            }
			break;
		// Each result handler ends in MAIN, or in WAIT with a popup, so a queued result is handled
		// exactly once.
		case STATE.NETWORK_00_00:
			SendGiftSuccess();
			break;
		case STATE.NETWORK_00_01:
			SendGiftFail();
			break;
		case STATE.NETWORK_01_00:
			SendRegisterFriendSuccess();
			break;
		case STATE.NETWORK_01_01:
			SendRegisterFriendFail();
			break;
		case STATE.NETWORK_02_00:
			SendGiftAllSuccess();
			break;
		case STATE.NETWORK_02_01:
			SendGiftAllFail();
			break;

		case STATE.NETWORK_03_00:
			ReceiveSCSuccess();
			break;
		case STATE.NETWORK_03_01:
			ReceiveSCFail();
			break;
		}
		// Runs on every non-busy frame in every state, so the icons keep bouncing during requests.
		UpdateAttention();

		// mState is advanced after dispatch, so state changes made by this frame's handlers take
		// effect here.
		mState.Update();
	}

    // ダイアログを生成する
    public override void BuildDialog()
    {
        // Builds the static parts: frame, notice label, tabs, attention icons and cancel button.
        // The list itself is built later by ChangeMode from OnOpenFinished.
        BIJImage atlas = ResourceManager.LoadImage("HUD").Image;
        UIFont font = GameMain.LoadFont();

        // ダイアログのフレーム
        string title = Localization.Get("Gift_Title");
        base.InitDialogFrame(DIALOG_SIZE.LARGE, DIALOG_STYLE.TITLED, title, true, 0, 0);

        title = string.Format(Localization.Get("Com_Notice"));

        UILabel noticeLabel = Util.CreateLabel("Desc", gameObject, font);
        Util.SetLabelInfo(noticeLabel, title, mBaseDepth + 1, new Vector3(0f,  197f, 0f), 24, 0, 0, UIWidget.Pivot.Center);
        // Fixed brown text color for the notice line.
        noticeLabel.color = new Color(0.54509807f, 0.38431373f, 0.18039216f, 1f);

		// Empty root under which ChangeMode places every rebuilt list.
		mDialogCenter = Util.CreateGameObject("GridRoot", gameObject);

		// タブの作成
		GameMain.GiftUIMode initMode = Mode;

		// The tabs are created with the current mImageTab names; SetLayout below assigns the
		// graphics and positions for the current orientation.
		mTabButtonReceive = Util.CreateImageButton("TabA", gameObject, atlas);
		Util.SetImageButtonInfo(mTabButtonReceive, mImageTab0, mImageTab0, mImageTab0, mBaseDepth + 1, new Vector3(-138f, -317f, 0f), Vector3.one);
		Util.AddImageButtonMessage(mTabButtonReceive, this, "OnReceiveTabPushed", UIButtonMessage.Trigger.OnClick);

		mTabButtonSend = Util.CreateImageButton("TabB", gameObject, atlas );
		Util.SetImageButtonInfo(mTabButtonSend, mImageTab1, mImageTab1, mImageTab1, mBaseDepth + 1, new Vector3(0f, -317f, 0f), Vector3.one);
		Util.AddImageButtonMessage(mTabButtonSend, this, "OnSendTabPushed", UIButtonMessage.Trigger.OnClick);

        mTabButtonRescue = Util.CreateImageButton("TabC", gameObject, atlas );
		Util.SetImageButtonInfo(mTabButtonRescue, mImageTab2, mImageTab2, mImageTab2, mBaseDepth + 1, new Vector3(138f, -317f, 0f), Vector3.one);
		Util.AddImageButtonMessage(mTabButtonRescue, this, "OnRescueTabPushed", UIButtonMessage.Trigger.OnClick);

        mAttentionReceive = Util.CreateSprite("TabAAttention", mTabButtonReceive.gameObject, atlas);
        Util.SetSpriteInfo(mAttentionReceive, "icon_exclamation", mBaseDepth + 2, new Vector3(-49f, -29f, 0f), Vector3.one, false);
        // Seeds the phases at 180, 90 and 0 degrees. In a 720-degree cycle that bounces only
        // during the first 180 degrees, Rescue bounces for its first 0.5 s, Send for 0.25 s and
        // Receive after 1.5 s.
        mAttentionReceiveCount = 360 * 0.5f;

        mAttentionSend = Util.CreateSprite("TabBAttention", mTabButtonSend.gameObject, atlas);
        Util.SetSpriteInfo(mAttentionSend, "icon_exclamation", mBaseDepth + 2, new Vector3(-49f, -29f, 0f), Vector3.one, false);
        mAttentionSendCount = 360 * 0.25f;

        mAttentionRescue = Util.CreateSprite("TabCAttention", mTabButtonRescue.gameObject, atlas);
        Util.SetSpriteInfo(mAttentionRescue, "icon_exclamation", mBaseDepth + 2, new Vector3(-49f, -29f, 0f), Vector3.one, false);
        mAttentionRescueCount = 0;
        // Sets each icon's visibility from whether that tab has content to show.
        CheckShowAttention();

		// The checks run in the order RECEIVE, SEND, RESCUE and the last match wins, so pending
		// rescue requests open RESCUE even when gifts are waiting; with no match, Mode is kept.
		if (mGame.CheckShowGiftDialog(GameMain.GiftUIMode.RECEIVE) != GameMain.GiftUIMode.NONE)
		{
			initMode = GameMain.GiftUIMode.RECEIVE;
		}

		if (mGame.CheckShowGiftDialog(GameMain.GiftUIMode.SEND) != GameMain.GiftUIMode.NONE)
		{
			initMode = GameMain.GiftUIMode.SEND;
		}

        if (mGame.CheckShowGiftDialog(GameMain.GiftUIMode.RESCUE) != GameMain.GiftUIMode.NONE)
        {
            initMode = GameMain.GiftUIMode.RESCUE;
        }

		Mode = initMode;

		// Only colors and orders the tabs; the list for Mode appears when OnOpenFinished calls
		// ChangeMode.
		ActivateTab(Mode);
        SetLayout(Util.ScreenOrientation);
        
		// The cancel button calls OnCancelPushed by name.
		CreateCancelButton("OnCancelPushed");

        // フラグ
        mStageOpenGiftReceived = false;
    }

	public override void OnScreenChanged(ScreenOrientation o)
	{
		// Orientation changes that arrive while busy are ignored, and this method does not reapply
		// them later.
		if (GetBusy())
		{
			return;
		}

		SetLayout(o);
	}
	
	private void SetLayout(ScreenOrientation o)
	{
		Vector2 size = Util.LogScreenSize();
		
        // Portrait places the tabs in a row below the list; LandscapeLeft and LandscapeRight stack
        // them in a column to the right. Any other orientation leaves positions and graphics as
        // they are.
        if(o == ScreenOrientation.Portrait
        || o == ScreenOrientation.PortraitUpsideDown) 
        {
			mTabButtonReceive.transform.localPosition = new Vector3(-138f, -317f, 0f);
			mTabButtonSend.transform.localPosition = new Vector3(0f, -317f, 0f);
			mTabButtonRescue.transform.localPosition = new Vector3(138f, -317f, 0f);
            mAttentionReceive.transform.localPosition = new Vector3(-49f, -29f, 0f);
            mAttentionSend.transform.localPosition = new Vector3(-49f, -29f, 0f);
            mAttentionRescue.transform.localPosition = new Vector3(-49f, -29f, 0f);

			mImageTab0 = "LC_mail_tab00";
			mImageTab1 = "LC_mail_tab01";
			mImageTab2 = "LC_mail_tab02";
			
			// Reassigns the graphics because the tab sprite names differ between the two layouts.
			Util.SetImageButtonGraphic(mTabButtonReceive, mImageTab0, mImageTab0, mImageTab0);
			Util.SetImageButtonGraphic(mTabButtonSend, mImageTab1, mImageTab1, mImageTab1);
			Util.SetImageButtonGraphic(mTabButtonRescue, mImageTab2, mImageTab2, mImageTab2);
			
			// Must match the attention y just set, or UpdateAttention snaps the icons to a
			// different height.
			mBasePosY = -29f;
        }
        else if(o == ScreenOrientation.LandscapeLeft
        || o == ScreenOrientation.LandscapeRight) 
        {
			mTabButtonReceive.transform.localPosition = new Vector3(315f, 143f, 0f);
			mTabButtonSend.transform.localPosition = new Vector3(315f, 0f, 0f);
			mTabButtonRescue.transform.localPosition = new Vector3(315f, -143f, 0f);
            mAttentionReceive.transform.localPosition = new Vector3(25f, 50f, 0f);
            mAttentionSend.transform.localPosition = new Vector3(25f, 50f, 0f);
            mAttentionRescue.transform.localPosition = new Vector3(25f, 50f, 0f);

			mImageTab0 = "LC_mail_tabBeside00";
			mImageTab1 = "LC_mail_tabBeside01";
			mImageTab2 = "LC_mail_tabBeside02";
			
			Util.SetImageButtonGraphic(mTabButtonReceive, mImageTab0, mImageTab0, mImageTab0);
			Util.SetImageButtonGraphic(mTabButtonSend, mImageTab1, mImageTab1, mImageTab1);
			Util.SetImageButtonGraphic(mTabButtonRescue, mImageTab2, mImageTab2, mImageTab2);
			
			mBasePosY = 50f;
        }
	}

    /// <summary>
    /// タブの通知アイコンの表示状態を更新する
    /// </summary>
    private void CheckShowAttention()
    {
        // For each tab, a non-NONE result shows the icon and sets its save flag; otherwise the
        // icon is hidden and, if the flag was set, the flag is cleared and the game saved, so each
        // shown-to-hidden change saves once.
        if (mGame.CheckShowGiftDialog(GameMain.GiftUIMode.RECEIVE) != GameMain.GiftUIMode.NONE)
        {
            NGUITools.SetActive(mAttentionReceive.gameObject, true);
            mAttentionSaveFlgReceive = true;
        }
        else
        {
            NGUITools.SetActive(mAttentionReceive.gameObject, false);
            if (mAttentionSaveFlgReceive == true)
            {
                mAttentionSaveFlgReceive = false;
                mGame.Save();
            }
        }
        if (mGame.CheckShowGiftDialog(GameMain.GiftUIMode.SEND) != GameMain.GiftUIMode.NONE)
        {
            NGUITools.SetActive(mAttentionSend.gameObject, true);
            mAttentionSaveFlgSend = true;
        }
        else
        {
            NGUITools.SetActive(mAttentionSend.gameObject, false);
            if (mAttentionSaveFlgSend == true)
            {
                mAttentionSaveFlgSend = false;
                mGame.Save();
            }
        }
        if (mGame.CheckShowGiftDialog(GameMain.GiftUIMode.RESCUE) != GameMain.GiftUIMode.NONE)
        {
            NGUITools.SetActive(mAttentionRescue.gameObject, true);
            mAttentionSaveFlgRescue = true;
        }
        else
        {
            NGUITools.SetActive(mAttentionRescue.gameObject, false);
            if (mAttentionSaveFlgRescue == true)
            {
                mAttentionSaveFlgRescue = false;
                mGame.Save();
            }
        }

    }

    // 通知アイコンを跳ねさせる
    private void UpdateAttention()
    {
        // The phase advances at 360 degrees per second and wraps at 720, a 2 s cycle. During its
        // first 180 degrees, y is mBasePosY + sin(phase) × 30, peaking 30 above the base at phase
        // 90; for the rest of the cycle the icon rests at mBasePosY. For example, a phase of 300
        // gives y = mBasePosY.
        if (mAttentionReceive != null)
        {
            mAttentionReceiveCount += Time.deltaTime * 360f;
            // Subtracting rather than zeroing keeps the remainder from a long frame, so the timing
            // does not drift.
            if (mAttentionReceiveCount > 360f * 2)
            {
                mAttentionReceiveCount -= 360f * 2;
            }
            Vector3 position = mAttentionReceive.transform.localPosition;
            if (mAttentionReceiveCount < 360f * 0.5f)
            {
                position.y = mBasePosY + Mathf.Sin(mAttentionReceiveCount * Mathf.Deg2Rad) * 30f;
            }
            else
            {
                position.y = mBasePosY;
            }
            mAttentionReceive.transform.localPosition = position;
        }

        if (mAttentionSend != null)
        {
            mAttentionSendCount += Time.deltaTime * 360f;
            if (mAttentionSendCount > 360f * 2)
            {
                mAttentionSendCount -= 360f * 2;
            }
            Vector3 position = mAttentionSend.transform.localPosition;
            if (mAttentionSendCount < 360f * 0.5f)
            {
                position.y = mBasePosY + Mathf.Sin(mAttentionSendCount * Mathf.Deg2Rad) * 30f;
            }
            else
            {
                position.y = mBasePosY;
            }
            mAttentionSend.transform.localPosition = position;
        }

        if (mAttentionRescue != null)
        {
            mAttentionRescueCount += Time.deltaTime * 360f;
            if (mAttentionRescueCount > 360f * 2)
            {
                mAttentionRescueCount -= 360f * 2;
            }
            Vector3 position = mAttentionRescue.transform.localPosition;
            if (mAttentionRescueCount < 360f * 0.5f)
            {
                position.y = mBasePosY + Mathf.Sin(mAttentionRescueCount * Mathf.Deg2Rad) * 30f;
            }
            else
            {
                position.y = mBasePosY;
            }
            mAttentionRescue.transform.localPosition = position;
        }
    }

    // 表示モードを変更
    private void ChangeMode(GameMain.GiftUIMode mode)
    {
        // Leaving RECEIVE or RESCUE clears that tab's modified-gift marks before the attention
        // refresh, so the icon of the tab just left can go out. Calling with the current mode
        // skips the clearing but still rebuilds the list, which is how claims and OnOpenFinished
        // refresh it.
        if (Mode != mode)
        {
            if (Mode == GameMain.GiftUIMode.RECEIVE)
            {
                mGame.ClearModifiedGifts(GameMain.GiftUIMode.RECEIVE);
            }
            else if (Mode == GameMain.GiftUIMode.RESCUE)
            {
                mGame.ClearModifiedGifts(GameMain.GiftUIMode.RESCUE);
            }
        }
        CheckShowAttention();
        Mode = mode;

		// Destroys the old list and any send-all button or placeholder; the switch below recreates
		// whichever ones the new tab needs.
		if (mGiftItemList != null)
		{
			Destroy(mGiftItemList.gameObject);
			mGiftItemList = null;
		}

        if (mSendHeartAllFriend != null)
        {
            Destroy(mSendHeartAllFriend.gameObject);
            mSendHeartAllFriend = null;
        }
        if (mNoSendHeartAllFriend != null)
        {
            Destroy(mNoSendHeartAllFriend.gameObject);
            mNoSendHeartAllFriend = null;
        }

		List<SMVerticalListItem> allListItem = new List<SMVerticalListItem>();

        List<GiftListItem> roadblockList = new List<GiftListItem>();
        List<GiftListItem> friendReqList = new List<GiftListItem>();

        // Default vertical offset for the list; the SEND tab uses its own value.
        int listYOffset = -44;

		switch (mode)
		{
		case GameMain.GiftUIMode.RECEIVE:
			mGiftItemListInfo = new SMVerticalListInfo(1, 512f, 450f, 1, 512f, 450f, 1, 172, 0);
            if (mGame.mPlayer.Gifts.Count > 0)
            {
                //プレゼント情報を取得
				foreach (KeyValuePair<string, GiftItem> entry in mGame.mPlayer.Gifts)
				{
					GiftItem gift = entry.Value;
                    // RECEIVE skips road-block, friend and stage-help requests, which RESCUE
                    // lists, and also ROADBLOCK_RES. Each remaining gift that
                    // CheckCorrectReceiveGiftItem accepts gets an expiry of CreateTime plus
                    // GIFT_EXPIRED days.
                    if ( gift.GiftItemCategory == Def.ITEM_CATEGORY.ROADBLOCK_REQ
                      || gift.GiftItemCategory == Def.ITEM_CATEGORY.ROADBLOCK_RES
                      || gift.GiftItemCategory == Def.ITEM_CATEGORY.FRIEND_REQ
                      || gift.GiftItemCategory == Def.ITEM_CATEGORY.STAGEHELP_REQ)
                    {
                        continue;
                    }

					bool isCorrect = mGame.CheckCorrectReceiveGiftItem(gift);
					if (isCorrect)
					{
                        DateTime dt = DateTimeUtil.GetDate(gift.Data.CreateTime).AddDays(Constants.GIFT_EXPIRED);
						allListItem.Add(GiftListItem.Make(gift, null, dt));
					}
				}
				// Orders the rows with GiftListItem's own comparison.
				allListItem.Sort();
			}
            break;
		case GameMain.GiftUIMode.SEND:
            listYOffset = -2;   // 下の方のリストが見切れないように
			mGiftItemListInfo = new SMVerticalListInfo(1, 512f, 370f, 1, 512f, 370f, 1, 121, 0);
			bool isFriends = false;

            // The player is skipped when found among the sendable friends. isFriends depends only
            // on the source list being non-empty, so a list holding only the player still gets the
            // live send-all button; OnSendAllPushed then returns on the empty list.
            List<MyFriend> heartSendableFriends = mGame.GetHeartSendableFriends();
			if (heartSendableFriends != null
				&& heartSendableFriends.Count > 0)
			{
				foreach( MyFriend friend in heartSendableFriends )
				{
			        // 自分自身は除く
			        if (friend.Data.UUID != mGame.mPlayer.UUID)
			        {
			            allListItem.Add(GiftListItem.Make(null, friend, null));
			        }
				}
				isFriends = true;
			}
		    BIJImage atlas = ResourceManager.LoadImage("HUD").Image;

			if( isFriends )
			{
				mSendHeartAllFriend = Util.CreateJellyImageButton("SendAll", gameObject, atlas );
                Util.SetImageButtonInfo(mSendHeartAllFriend, "LC_button_sendAll", "LC_button_sendAll", "LC_button_sendAll", mBaseDepth + 2, new Vector3(0f, -232f, 0f), Vector3.one);
				Util.AddImageButtonMessage(mSendHeartAllFriend, this, "OnSendAllPushed", UIButtonMessage.Trigger.OnClick);
			}
			else
			{
				mNoSendHeartAllFriend = Util.CreateSprite("NoSendAll", this.gameObject,atlas);
                Util.SetSpriteInfo(mNoSendHeartAllFriend, "LC_button_sendAll", mBaseDepth + 2, new Vector3(0f, -232f, 0f), Vector3.one, false);
                // Gray tint marks the placeholder as unavailable.
                mNoSendHeartAllFriend.color = Color.gray;
			}
            allListItem.Sort();
            break;
        case GameMain.GiftUIMode.RESCUE:
            // RESCUE keeps the requests that CheckCorrectRescueGiftItem accepts. Stage-help rows
            // come first, in dictionary order, with an expiry of remote time plus
            // FRIENDHELP_EXPIRED minutes; road-block requests and then friend requests follow,
            // each group sorted newest first by GiftItemSort.
            mGiftItemListInfo = new SMVerticalListInfo(1, 512f, 450f, 1, 512f, 450f, 1, 172, 30);
            if (mGame.mPlayer.Gifts.Count > 0)
            {
                //プレゼント情報を取得
                foreach (KeyValuePair<string, GiftItem> entry in mGame.mPlayer.Gifts)
                {
                    GiftItem gift = entry.Value;
                    bool isCorrect = mGame.CheckCorrectRescueGiftItem(gift);
                    if (isCorrect)
                    {
                        if (gift.GiftItemCategory == Def.ITEM_CATEGORY.ROADBLOCK_REQ)
                        {
                            // ロードブロック
                            roadblockList.Add(GiftListItem.Make(gift, null, null));
                        }
                        else if (gift.GiftItemCategory == Def.ITEM_CATEGORY.FRIEND_REQ)
                        {
                            // フレンド
                            friendReqList.Add(GiftListItem.Make(gift, null, null));
                        }
                        else if (gift.GiftItemCategory == Def.ITEM_CATEGORY.STAGEHELP_REQ)
                        {
                            // フレンドヘルプ
                            DateTime requestTime = gift.Data.GetRemoteTimeToLocal();
                            allListItem.Add(GiftListItem.Make(gift, null, requestTime.AddMinutes(Constants.FRIENDHELP_EXPIRED)));
                        }
                    }
                }

                roadblockList.Sort(GiftItemSort);
                friendReqList.Sort(GiftItemSort);

                for (int i = 0; i < roadblockList.Count; i++)
                {
                    allListItem.Add(roadblockList[i]);
                }
                for (int i = 0; i < friendReqList.Count; i++)
                {
                    allListItem.Add(friendReqList[i]);
                }
            }
            break;
		}

		// SEND rows are built by OnCreateItem_Friend; RECEIVE and RESCUE rows by
		// OnCreateItem_Gift.
		mGiftItemList = SMVerticalList.Make(mDialogCenter, this, mGiftItemListInfo, allListItem, 0f, listYOffset, mBaseDepth + 1, true, UIScrollView.Movement.Vertical, true, false);
		// show dialog
		if( mode==GameMain.GiftUIMode.SEND )
		{
			mGiftItemList.OnCreateItem = OnCreateItem_Friend;
		}
		else
		{
			mGiftItemList.OnCreateItem = OnCreateItem_Gift;
		}
    }

    /// <summary>
    /// ギフトの項目を作る
    /// </summary>
    private void OnCreateItem_Gift(GameObject itemGO, int index, SMVerticalListItem item, SMVerticalListItem lastItem)
    {
        // Builds one gift row: a board, a header chosen by the gift's source, a sender icon chosen
        // by source, then a message and buttons chosen by category. Rows with UsePlayerInfo route
        // to OnApplyPushed and OnRefusePushed; all other rows route to OnReceiveGiftPushed.
        int depth = mBaseDepth + 5;
        BIJImage imageData = ResourceManager.LoadImage("ICON").Image;
        BIJImage atlas = ResourceManager.LoadImage("HUD").Image;
        UIFont font = GameMain.LoadFont();
        // 背景用
        UISprite boardImage = null;
        // アイコン用
        UISprite iconImage = null;
        UISprite lvImage = null;
        string spriteName = string.Empty;
        string buttonImage = string.Empty;
        GiftListItem giftItem = item as GiftListItem;

        // An invisible back sprite sized to the list cell so the whole cell belongs to the row.
        float itemWidth = mGiftItemList.mList.cellWidth;
        float itemHeight = mGiftItemList.mList.cellHeight;
        //背景部品
        UISprite backSprite = Util.CreateSprite("Back", itemGO, atlas);
        Util.SetSpriteInfo(backSprite, "null", mBaseDepth + 1, Vector3.zero, Vector3.one , false);
        
        //サイズの指定
        backSprite.width = (int)itemWidth;
        backSprite.height = (int)itemHeight;
		mGame = GameMain.Instance;
		
        string boardImageName = "instruction_panel5";

        // Stage-help requests and results use a different board graphic.
        if (giftItem.gift.GiftItemCategory == Def.ITEM_CATEGORY.STAGEHELP_REQ
        || giftItem.gift.GiftItemCategory == Def.ITEM_CATEGORY.STAGEHELP_RES)
        {
            boardImageName = "instruction_panel5_2";
        }

        // 枠
        boardImage = Util.CreateSprite("GiftBoard", itemGO, atlas);
        Util.SetSpriteInfo(boardImage, boardImageName, depth, new Vector3(-10f, 0f, 0f), Vector3.one, false);
        boardImage.type = UIBasicSprite.Type.Sliced;
        // RESCUE boards are narrower, 452 wide against 490.
        if (Mode == GameMain.GiftUIMode.RESCUE)
        {
            boardImage.SetDimensions(452, 159);
        }
        else
        {
            boardImage.SetDimensions(490, 159);
        }


        // REMOTE and FRIEND gifts prefix Gift_From to the stored message, LOCAL and LOCAL_MAP use
        // GetItemMail_Title, and LOCAL_EVENT uses GetItemMail_Title_03; other sources show the
        // message unchanged.
        string fromText = giftItem.gift.Data.Message;
        if (giftItem.gift.GetGiftSource() == GiftMailType.REMOTE
        ||  giftItem.gift.GetGiftSource() == GiftMailType.FRIEND )
		{
            fromText = Localization.Get("Gift_From") + " " + fromText;
        }
        else if (giftItem.gift.GetGiftSource() == GiftMailType.LOCAL
        		 || giftItem.gift.GetGiftSource() == GiftMailType.LOCAL_MAP)
        {
            fromText = Localization.Get("GetItemMail_Title");
        } 
        else if( giftItem.gift.GetGiftSource() == GiftMailType.LOCAL_EVENT )
		{
            fromText = Localization.Get("GetItemMail_Title_03");
        } 

         // 枠メッセージ
        UILabel messageLabel = Util.CreateLabel("FromName", boardImage.gameObject, font);
        Util.SetLabelInfo(messageLabel, fromText, depth + 1, new Vector3(-10f, 60f, 0f), 26, 0, 0, UIWidget.Pivot.Center);
        messageLabel.color = Color.white;
        messageLabel.overflowMethod = UILabel.Overflow.ShrinkContent;   // 幅足りなかったら縮小
        messageLabel.SetDimensions(437, 26);

        // 送り主アイコン
        MyFriend friend = giftItem.friend;
        bool isCompanionIcon = false;
        bool giftIconReady = false;

        // For a REMOTE gift, TryGetValue overwrites friend, leaving it null when the sender is not
        // a friend. A friend with IconID of 10000 or more gets an SNS picture or the default
        // sprite plus a companion badge; ROADBLOCK_REQ rows sit 23 units further right.
        if (giftItem.gift.GetGiftSource() == GiftMailType.REMOTE)
        {
            int spriteID = 0;
            // フレンドのSNSアイコン
            if (mGame.mPlayer.Friends.TryGetValue(giftItem.gift.Data.FromID, out friend)
                && friend.Data.IconID >= 10000)
            {
				if( giftItem.gift.GiftItemCategory != Def.ITEM_CATEGORY.ROADBLOCK_REQ )
				{
					if (friend.Icon != null)
                    {
                        UITexture iconTexture = Util.CreateGameObject("Icon", boardImage.gameObject).AddComponent<UITexture>();
                        iconTexture.depth = (depth + 2);
                        iconTexture.transform.localPosition = new Vector3(-198f , -18f, 0f);
                        iconTexture.mainTexture = friend.Icon;
                        iconTexture.SetDimensions(70, 70);
                    }
                    else
                    {
                        UISprite board = Util.CreateSprite("FriendIcon", boardImage.gameObject, imageData);
                        Util.SetSpriteInfo(board, "icon_chara_facebook", depth + 1, new Vector3(-198f, -18f, 0f), Vector3.one, false);
                        board.SetDimensions(70, 70);
                    }
					
                    // For example, IconID 10002 selects companion 2, and an index past the
                    // companion table falls back to 0.
                    spriteID = friend.Data.IconID - 10000;
                    if (spriteID >= mGame.mCompanionData.Count)
                    {
                        spriteID = 0;
                    }
                    spriteName = mGame.mCompanionData[spriteID].iconName;
                    UISprite companionIcon = Util.CreateSprite("Icon", boardImage.gameObject, imageData);
					Util.SetSpriteInfo(companionIcon, spriteName, depth + 3, new Vector3(-170f, 16f, 0f), Vector3.one, false);
					companionIcon.SetDimensions(45, 45);

					isCompanionIcon=true;
				}
				else
				{
                    if (friend.Icon != null)
                    {                        
                        UITexture iconTexture = Util.CreateGameObject("Icon", boardImage.gameObject).AddComponent<UITexture>();
                        iconTexture.depth = (depth + 2);
                        iconTexture.transform.localPosition = new Vector3(-175f, -18f, 0f);
                        iconTexture.mainTexture = friend.Icon;
                        iconTexture.SetDimensions(70, 70);
                    }
                    else
                    {
                        UISprite board = Util.CreateSprite("FriendIcon", boardImage.gameObject, imageData);
                        Util.SetSpriteInfo(board, "icon_chara_facebook", depth + 1, new Vector3(-175f, -18f, 0f), Vector3.one, false);
                        board.SetDimensions(70, 70);
                    }
					
                    spriteID = friend.Data.IconID - 10000;
                    if (spriteID >= mGame.mCompanionData.Count)
                    {
                        spriteID = 0;
                    }
                    spriteName = mGame.mCompanionData[spriteID].iconName;
                    UISprite companionIcon = Util.CreateSprite("Icon", boardImage.gameObject, imageData);
					Util.SetSpriteInfo(companionIcon, spriteName, depth + 3, new Vector3(-142f, 16f, 0f), Vector3.one, false);
					companionIcon.SetDimensions(45, 45);

					isCompanionIcon=true;
				}
            }

            // Reached with a friend whose IconID is below 10000: a companion portrait with a level
            // sprite, plus the SNS mark when Fbid is set. A null friend falls to the default icon.
            if( friend != null )
            {
				if( giftItem.gift.GiftItemCategory != Def.ITEM_CATEGORY.ROADBLOCK_REQ )
				{
		            if( isCompanionIcon == false )
		            {
						// フレンドのキャラアイコン
						spriteID = friend.Data.IconID;
						if (spriteID >= 10000)
						{
							spriteID -= 10000;
						}
						
						if (spriteID >= mGame.mCompanionData.Count)
						{
							spriteID = 0;
						}
						
						spriteName = mGame.mCompanionData[spriteID].iconName;
						iconImage = Util.CreateSprite("Icon", boardImage.gameObject, imageData);
						Util.SetSpriteInfo(iconImage, spriteName, depth + 2, new Vector3(-194f, -10f, 0f), Vector3.one, false);
						iconImage.SetDimensions(84, 84);

						spriteName = "lv_" + friend.Data.IconLevel;
						lvImage = Util.CreateSprite("Icon", boardImage.gameObject, imageData);
                        Util.SetSpriteInfo(lvImage, spriteName, depth + 3, new Vector3(-194f, -47f, 0f), Vector3.one, false);
						
						if ( !string.IsNullOrEmpty(friend.Data.Fbid) )
						{
							string strFbIcon = "icon_sns00_mini";
							UISprite spriteFriendIcon = Util.CreateSprite("FacebookIcon", iconImage.gameObject, imageData);
							Util.SetSpriteInfo(spriteFriendIcon,strFbIcon, depth + 4, new Vector3(25f, 25f, 0f), Vector3.one, false);
						}
		            }
				}
				else
				{
		            if( isCompanionIcon == false )
		            {
						// フレンドのキャラアイコン
						spriteID = friend.Data.IconID;
						if (spriteID >= 10000)
						{
							spriteID -= 10000;
						}
						
						if (spriteID >= mGame.mCompanionData.Count)
						{
							spriteID = 0;
						}
						
						spriteName = mGame.mCompanionData[spriteID].iconName;
						iconImage = Util.CreateSprite("Icon", boardImage.gameObject, imageData);
						Util.SetSpriteInfo(iconImage, spriteName, depth + 2, new Vector3(-175f, -10f, 0f), Vector3.one, false);
						iconImage.SetDimensions(84, 84);

						spriteName = "lv_" + friend.Data.IconLevel;
						lvImage = Util.CreateSprite("Icon", boardImage.gameObject, imageData);
                        Util.SetSpriteInfo(lvImage, spriteName, depth + 3, new Vector3(-175f, -47f, 0f), Vector3.one, false);
						
						if ( !string.IsNullOrEmpty(friend.Data.Fbid) )
						{
							string strFbIcon = "icon_sns00_mini";
							UISprite spriteFriendIcon = Util.CreateSprite("FacebookIcon", iconImage.gameObject, imageData);
							Util.SetSpriteInfo(spriteFriendIcon,strFbIcon, depth + 4, new Vector3(25f, 25f, 0f), Vector3.one, false);
						}
		            }
				}
            }
            else
            {
                // デフォルトアイコン
                spriteName = "icon_chara_facebook";
                iconImage = Util.CreateSprite("Icon", boardImage.gameObject, imageData);
                // giftIconReady leaves the placement to the shared block after the source checks.
                giftIconReady = true;
            }
        }
        else if (giftItem.gift.GetGiftSource() == GiftMailType.SUPPORT)
        {
            // SUPPORT, REWARD and the three LOCAL sources all use the mailbox icon.
            spriteName = "icon_mailbox_acceptance00";
            iconImage = Util.CreateSprite("Icon", boardImage.gameObject, imageData);
            giftIconReady = true;
        }
        else if (giftItem.gift.GetGiftSource() == GiftMailType.REWARD)
        {
            spriteName = "icon_mailbox_acceptance00";
            iconImage = Util.CreateSprite("Icon", boardImage.gameObject, imageData);
            giftIconReady = true;
        }
        else if (giftItem.gift.GetGiftSource() == GiftMailType.LOCAL
                || giftItem.gift.GetGiftSource() == GiftMailType.LOCAL_EVENT
                || giftItem.gift.GetGiftSource() == GiftMailType.LOCAL_MAP)
        {
            spriteName = "icon_mailbox_acceptance00";
            iconImage = Util.CreateSprite("Icon", boardImage.gameObject, imageData);
            giftIconReady = true;
        } 
        else 
        {
			// Other sources: an IconID above 9999 follows the icon manager's state for FromID,
			// while smaller IDs draw the companion portrait and level directly.
			Texture2D icon = null;
            if (giftItem.gift.Data.IconID > 9999)
            {
                FBUserData.STATE state = mFBUserManager.GetIconStatus(giftItem.gift.Data.FromID);

                switch (state)
                {
                    // DEFAULT and FAILURE both draw the default picture with a companion badge; no
                    // later check is queued for them.
                    case FBUserData.STATE.DEFAULT:
                    case FBUserData.STATE.FAILURE:
                        {
                            // アイコン失敗
                            spriteName = "icon_chara_facebook";
                            iconImage = Util.CreateSprite("Icon", boardImage.gameObject, imageData);
                            Util.SetSpriteInfo(iconImage, spriteName, depth + 2, new Vector3(-175f, -30f, 0f), Vector3.one);
                            iconImage.SetDimensions(65, 65);

                            int charaID = giftItem.gift.Data.IconID - 10000;
                            if (charaID >= mGame.mCompanionData.Count)
                            {
                                charaID = 0;
                            }
                            string charaIconName = mGame.mCompanionData[charaID].iconName;
                            UISprite charaIcon = Util.CreateSprite("CharaIcon", iconImage.gameObject, imageData);
                            Util.SetSpriteInfo(charaIcon, charaIconName, depth + 4, new Vector3(32f, 28f, 0f), Vector3.one, false);
                            charaIcon.SetDimensions(50, 50);
                        }
                        break;
                    // LOADING draws a placeholder and queues an IconCheckData; Update's MAIN case
                    // destroys the placeholder and adds the final icon once the state is SUCCESS
                    // or FAILURE.
                    case FBUserData.STATE.LOADING:
                        // ロード中
                        spriteName = "icon_chara_facebook02";
                        iconImage = Util.CreateSprite("Icon", boardImage.gameObject, imageData);
                        Util.SetSpriteInfo(iconImage, spriteName, depth + 2, new Vector3(-175f, -30f, 0f), Vector3.one);
                        iconImage.SetDimensions(65, 65);

                        IconCheckData checkData = new IconCheckData();
                        checkData.boardImage = boardImage;
                        checkData.loadingIcon = iconImage;
                        checkData.uuid = giftItem.gift.Data.FromID;
                        checkData.iconid = giftItem.gift.Data.IconID;
                        mIconCheckList.Add(checkData);

                        break;
                    // A SUCCESS state with no texture falls back to the same default picture as
                    // FAILURE.
                    case FBUserData.STATE.SUCCESS:
                        // ロード成功
                        icon = mFBUserManager.GetIcon(giftItem.gift.Data.FromID);
                        if (icon != null)
                        {
                            UITexture iconTexture = Util.CreateGameObject("Icon", boardImage.gameObject).AddComponent<UITexture>();
                            iconTexture.depth = (depth + 2);
                            iconTexture.transform.localPosition = new Vector3(-175f, -30f, 0f);
                            iconTexture.mainTexture = icon;
                            iconTexture.SetDimensions(65, 65);
                            int charaID = giftItem.gift.Data.IconID - 10000;
                            if (charaID >= mGame.mCompanionData.Count)
                            {
                                charaID = 0;
                            }
                            string charaIconName = mGame.mCompanionData[charaID].iconName;
                            UISprite charaIcon = Util.CreateSprite("CharaIcon", iconTexture.gameObject, imageData);
                            Util.SetSpriteInfo(charaIcon, charaIconName, depth + 4, new Vector3(32f, 28f, 0f), Vector3.one, false);
                            charaIcon.SetDimensions(50, 50);
                        }
                        else
                        {
                            spriteName = "icon_chara_facebook";
                            iconImage = Util.CreateSprite("Icon", boardImage.gameObject, imageData);
                            Util.SetSpriteInfo(iconImage, spriteName, depth + 2, new Vector3(-175f, -30f, 0f), Vector3.one);
                            iconImage.SetDimensions(65, 65);

                            int charaID = giftItem.gift.Data.IconID - 10000;
                            if (charaID >= mGame.mCompanionData.Count)
                            {
                                charaID = 0;
                            }
                            string charaIconName = mGame.mCompanionData[charaID].iconName;
                            UISprite charaIcon = Util.CreateSprite("CharaIcon", iconImage.gameObject, imageData);
                            Util.SetSpriteInfo(charaIcon, charaIconName, depth + 4, new Vector3(32f, 28f, 0f), Vector3.one, false);
                            charaIcon.SetDimensions(50, 50);
                        }
                        break;
                }
            }
            else
            {
                int iconId = giftItem.gift.Data.IconID;
                if (giftItem.gift.Data.IconID > 9999)
                {
                    iconId -= 10000;
                }
                if (iconId >= mGame.mCompanionData.Count)
                {
                    iconId = 0;
                }
                spriteName = mGame.mCompanionData[iconId].iconName;
                iconImage = Util.CreateSprite("Icon", boardImage.gameObject, imageData);
                Util.SetSpriteInfo(iconImage, spriteName, depth + 2, new Vector3(-167f, -10f, 0f), Vector3.one);
                iconImage.SetDimensions(84, 84);

                int iconLevel = giftItem.gift.Data.IconLevel;
                UISprite atlasSprite = Util.CreateSprite("CharaLv", boardImage.gameObject, atlas);
                Util.SetSpriteInfo(atlasSprite, "lv_" + iconLevel, depth + 4, new Vector3(-167f, -48f, 0f), Vector3.one, false);

                if (!string.IsNullOrEmpty(giftItem.gift.Data.Fbid))
                {
                    string strFbIcon = "icon_sns00_mini";
                    UISprite spriteFriendIcon = Util.CreateSprite("FacebookIcon", iconImage.gameObject, imageData);
                    Util.SetSpriteInfo(spriteFriendIcon, strFbIcon, depth + 4, new Vector3(25f, 25f, 0f), Vector3.one, false);
                }
            }


        }

        // Deferred placement: x -175 in RESCUE, -198 otherwise, at 84x84.
        if (giftIconReady)
        {
            if (Mode == GameMain.GiftUIMode.RESCUE)
            {
                Util.SetSpriteInfo(iconImage, spriteName, depth + 2, new Vector3(-175f, -10f, 0f), Vector3.one, false);
            }
            else
            {
                Util.SetSpriteInfo(iconImage, spriteName, depth + 2, new Vector3(-198f, -10f, 0f), Vector3.one, false);
            }
            iconImage.SetDimensions(84, 84);
        }

        //for button文字 & icon
        spriteName = string.Empty;
        buttonImage = string.Empty;
        BIJImage buttonAtlas = atlas;
        string message = string.Empty;
        bool  isStageHelpExpired = false;

        switch (giftItem.gift.GiftItemCategory)
        {
        case Def.ITEM_CATEGORY.CONSUME:
            // A CONSUME gift with ItemID MESSAGE0 is an amount added on claim and MESSAGE1 one
            // that replaces the current value, matching OnReceiveGiftPushed. Any other ItemID
            // leaves the text empty.
            if (giftItem.gift.Data.ItemID == (int)Def.CONSUME_KIND.MESSAGE0)
            {
                GiftConsumeItem((Def.CONSUME_ID)giftItem.gift.Data.ItemKind, giftItem.gift.Data.Quantity, out spriteName, out buttonImage, out message);
            } else if (giftItem.gift.Data.ItemID == (int)Def.CONSUME_KIND.MESSAGE1)
            {
                GiftConsumeSetItem((Def.CONSUME_ID)giftItem.gift.Data.ItemKind, giftItem.gift.Data.Quantity, out spriteName, out buttonImage, out message);
            }
            break;
        case Def.ITEM_CATEGORY.ACCESSORY:
            buttonAtlas = imageData;
            GiftAccessorySetItem(giftItem.gift.Data.ItemKind, giftItem.gift.Data.Quantity, out spriteName, out buttonImage, out message);
            break;
        case Def.ITEM_CATEGORY.BOOSTER:
            BoosterData booster = null;
            int boosterID = giftItem.gift.Data.ItemKind;
            // An out-of-range booster ID only logs, leaving the message and button image empty.
            if (mGame.mBoosterData.Count> boosterID)
            {
                booster = mGame.mBoosterData[boosterID];
                message = Localization.Get(booster.name) + " " + Localization.Get("Purchase_mul") + " " + giftItem.gift.Data.Quantity;
                spriteName = booster.iconBuy;
                buttonImage = "LC_button_receive";
            }
            else
            {
                BIJLog.W("BOOSTER ID OVER!!! " + boosterID);
            }
            break;
        case Def.ITEM_CATEGORY.FREE_BOOSTER:
            BoosterData freeBooster = null;
            int freeboosterID = giftItem.gift.Data.ItemKind;
            if (mGame.mBoosterData.Count > freeboosterID)
            {
                freeBooster = mGame.mBoosterData[freeboosterID];
                
                // The MESSAGE0 text puts Purchase_mul between the name and the quantity; the
                // MESSAGE1 text omits it.
                if( giftItem.gift.Data.ItemID == (int)Def.CONSUME_KIND.MESSAGE0 )
				{
					message = Localization.Get(freeBooster.name) + " " + Localization.Get("Purchase_mul") + " " + giftItem.gift.Data.Quantity;
				}
				else if( giftItem.gift.Data.ItemID == (int)Def.CONSUME_KIND.MESSAGE1 )
				{
					message = Localization.Get(freeBooster.name) + " "  + giftItem.gift.Data.Quantity;
				}
                spriteName = freeBooster.iconBuy;
                buttonImage = "LC_button_receive";

            }
            else
            {
                BIJLog.W("BOOSTER ID OVER!!! " + freeboosterID);
            }
            break;
        case Def.ITEM_CATEGORY.COMPANION:
            CompanionData companionCharacter = null;
            int characterID = giftItem.gift.Data.ItemKind;
            // The companion text is shown only for an in-range ID that is not yet unlocked;
            // otherwise the texts stay empty.
            if (mGame.mCompanionData.Count > characterID
            	&& (!mGame.mPlayer.IsCompanionUnlock(characterID)))
            {
                companionCharacter = mGame.mCompanionData[characterID];
                message = string.Format(Localization.Get("Collection_KindName3"), Localization.Get(companionCharacter.name));
                buttonAtlas = imageData;
                spriteName = companionCharacter.iconName;
                buttonImage = "LC_button_receive";
            }
            break;
        case Def.ITEM_CATEGORY.FRIEND_REQ:
            message = Util.MakeLText("FriendBeRequest");
            buttonImage = "LC_button_approval";
            break;
        case Def.ITEM_CATEGORY.FRIEND_RES:
            break;
        case Def.ITEM_CATEGORY.STAGEHELP_REQ:
            bool isExpired = false;
            int remainingMinutes = 0;
            int remainingSeconds = 0;
            // The remaining time is computed once, when the row is built. Minutes and Seconds are
            // TimeSpan components from 0 to 59; for example, 12 min 5 s left shows 12 and 5. A
            // missing expiry counts as expired.
            if (giftItem.expired != null)
            {
                DateTime limitTime = giftItem.expired.Value;
                TimeSpan remaining = limitTime - System.DateTime.Now;
                if (remaining.TotalSeconds < 0)
                {
                    // 期限切れ
                    isExpired = true;
                }
                else
                {
                    remainingMinutes = remaining.Minutes;
                    remainingSeconds = remaining.Seconds;
                }
            }
            else
            {
                // 時間不明
                isExpired = true;
            }

            // An expired request shows an OK button and sets isStageHelpExpired; OnApplyPushed
            // checks the time again and deletes it.
            if (!isExpired)
            {
                message = Util.MakeLText("FriendHelpBeRequest01") + "\n";
                message += Util.MakeLText("FriendHelpBeRequest_Time", remainingMinutes, remainingSeconds);
                buttonImage = "LC_button_play2";
            }
            else
            {
                message = Util.MakeLText("FriendHelp_Result01_Desc");
                buttonImage = "LC_button_ok";
                isStageHelpExpired = true;
            }
            break;
        case Def.ITEM_CATEGORY.STAGEHELP_RES:
            message = Util.MakeLText("FriendHelp_Result00");
            buttonImage = "LC_button_ok";
            break;
        case Def.ITEM_CATEGORY.ROADBLOCK_REQ:
            message = Util.MakeLText("RoadBrockBeRequest");
            buttonImage = "LC_button_approval";
            break;
        case Def.ITEM_CATEGORY.ROADBLOCK_RES:
            break;
        case Def.ITEM_CATEGORY.STAGE_OPEN:
        case Def.ITEM_CATEGORY.STAGE_OPEN_BUNDLE:
            // The stage number is split, through SplitServerStageNo for event series, into a stage
            // and a sub number. The label is "N" or "N-sub": stage 12 with sub 3 gives "12-3", and
            // sub 0 gives "12".
            Def.SERIES series = (Def.SERIES)giftItem.gift.Data.ItemKind;
            // シリーズの名前
            string seriesName = Def.SeriesLanguage[series];
            string stageName = string.Empty;
            if (!string.IsNullOrEmpty(seriesName))
            {
                // ローカライズ確認
                stageName = Localization.Get(seriesName);
            }
            int stageNo = giftItem.gift.Data.ItemID;
            //ステージ番号を分解する
            int stageNum;
            int subNum;
            if (Def.IsEventSeries(series))
            {
                int serverID;
                short courseNo;
                Def.SplitServerStageNo(stageNo, out serverID, out courseNo, out stageNum, out subNum);
            }
            else
            {
                Def.SplitStageNo(stageNo, out stageNum, out subNum);
            }
            string stageMessage = string.Empty + stageNum;
            if (subNum > 0)
            {
                stageMessage += "-" + subNum;
            }
            stageName = stageName + " " + stageMessage;
            message = Util.MakeLText("LevelStart_Title", stageName);
            buttonImage = "LC_button_receive";
            break;
        case Def.ITEM_CATEGORY.PRESENT_BOOSTER:
            buttonImage = "LC_button_receive";
            break;
        case Def.ITEM_CATEGORY.PRESENT_GOODJOB:
            buttonImage = "LC_button_ok";
            break;
        case Def.ITEM_CATEGORY.PRESENT_HEART:
            spriteName = "icon_heart";
            buttonImage = "LC_button_receive";
            string heartName = Localization.Get("Gift_ItemNameHeart");
            // CheckPlural adjusts heartName for the quantity before the text is joined.
            StringUtils.CheckPlural(giftItem.gift.Data.Quantity, ref heartName);
            message = heartName + " " + Localization.Get("Purchase_mul") + " " + giftItem.gift.Data.Quantity;
            break;
        case Def.ITEM_CATEGORY.RELEASE_TIMECHEAT:
            buttonImage = "LC_button_receive";
            break;
        }

        // UsePlayerInfo rows get a separator and a message; friend requests also get a red
        // remaining-days label; the buttons depend on the category.
        if( giftItem.gift.Data.UsePlayerInfo )
        {            
            // 区切り線
            UISprite backOut = Util.CreateSprite("Linetop", boardImage.gameObject, atlas);
            Util.SetSpriteInfo(backOut, "line00", depth + 3, new Vector3(48f, -14f, 0f), Vector3.one, false);
            backOut.type = UIBasicSprite.Type.Sliced;
            backOut.SetDimensions(292, 6);

            // メッセージ
			if( giftItem.gift.GiftItemCategory != Def.ITEM_CATEGORY.FRIEND_REQ )
			{
	            messageLabel = Util.CreateLabel("Message", boardImage.gameObject, font);
	            Util.SetLabelInfo(messageLabel, message, depth + 3, new Vector3(48f, -10f, 0f), 22, 0, 0, UIWidget.Pivot.Bottom);
	            messageLabel.color = Def.DEFAULT_MESSAGE_COLOR;
			}
			else
			{
	            messageLabel = Util.CreateLabel("ReDays", boardImage.gameObject, font);
	            Util.SetLabelInfo(messageLabel, message, depth + 3, new Vector3(48f, 12f, 0f), 22, 0, 0, UIWidget.Pivot.Bottom);
	            messageLabel.color = Def.DEFAULT_MESSAGE_COLOR;
				
				// 残り日数
	            DateTime nowDate = System.DateTime.Now;
	            long elapsedDay;
				// Elapsed days count from RemoteTime when RemoteTimeEpoch is non-zero, otherwise
				// from CreateTime. The label shows GIFT_EXPIRED_FRIEND_REQ_FREQ minus elapsed, so
				// a limit of L days with 2 elapsed shows L − 2.
				if (giftItem.gift.Data.RemoteTimeEpoch != 0)
				{
		            elapsedDay = DateTimeUtil.BetweenDays0(giftItem.gift.RemoteTime, nowDate);
				}
				else
				{
		            elapsedDay = DateTimeUtil.BetweenDays0(giftItem.gift.Data.CreateTime, nowDate);
				}
	            long dateLimit = Constants.GIFT_EXPIRED_FRIEND_REQ_FREQ;

	            message = Util.MakeLText("Gift_Remaining", dateLimit - elapsedDay);
	            messageLabel = Util.CreateLabel(string.Empty, boardImage.gameObject, font);
	            Util.SetLabelInfo(messageLabel, message, depth + 3, new Vector3(145f, -12f, 0f), 22, 0, 0, UIWidget.Pivot.Bottom);
	            messageLabel.color = Color.red;
			}
			
            switch (giftItem.gift.GiftItemCategory)
            {
            // A friend request or an unexpired stage help gets an accept button and a refuse
            // button, and the message label is stored on the row. An expired stage help gets only
            // an OK button, which also goes to OnApplyPushed.
            case Def.ITEM_CATEGORY.FRIEND_REQ:
            case Def.ITEM_CATEGORY.STAGEHELP_REQ:
                if (!isStageHelpExpired)
                {
                    // はいボタン
                    UIButton okButton = Util.CreateJellyImageButton("ButtonOK", boardImage.gameObject, atlas);
                    Util.SetImageButtonInfo(okButton, buttonImage, buttonImage, buttonImage, depth + 5, new Vector3(-3f, -43f, 0f), Vector3.one);
                    Util.AddImageButtonMessage(okButton, this, "OnApplyPushed", UIButtonMessage.Trigger.OnClick);

                    //いいえボタン
                    UIButton noButton = Util.CreateJellyImageButton("ButtonORefuse", boardImage.gameObject, atlas);
                    Util.SetImageButtonInfo(noButton, "LC_button_denial", "LC_button_denial", "LC_button_denial", depth + 5, new Vector3(135f, -43f, 0f), Vector3.one);
                    Util.AddImageButtonMessage(noButton, this, "OnRefusePushed", UIButtonMessage.Trigger.OnClick);

                    giftItem.messageLabel = messageLabel;
                }
                else
                {
                    // OKボタン
                    UIButton okButton = Util.CreateJellyImageButton("ButtonOK", boardImage.gameObject, atlas);
                    Util.SetImageButtonInfo(okButton, buttonImage, buttonImage, buttonImage, depth + 5, new Vector3(-3f, -43f, 0f), Vector3.one);
                    Util.AddImageButtonMessage(okButton, this, "OnApplyPushed", UIButtonMessage.Trigger.OnClick);
                }
                break;
            // Every other category gets a single button routed to OnApplyPushed.
            default:
                // はいボタン
                UIButton stockButton = Util.CreateJellyImageButton("ButtonOK", boardImage.gameObject, atlas);
                Util.SetImageButtonInfo(stockButton, buttonImage, buttonImage, buttonImage, depth + 5, new Vector3(-3f, -43f, 0f), Vector3.one);
                Util.AddImageButtonMessage(stockButton, this, "OnApplyPushed", UIButtonMessage.Trigger.OnClick);
                break;
            }
        }
        else
        {
            // 区切り線
            UISprite backOut = Util.CreateSprite("Linetop", boardImage.gameObject, atlas);
            Util.SetSpriteInfo(backOut, "line00", depth + 3, new Vector3(48f, -14f, 0f), Vector3.one, false);
            backOut.type = UIBasicSprite.Type.Sliced;
            backOut.SetDimensions(379, 6);

            // メッセージ
            messageLabel = Util.CreateLabel("Message", boardImage.gameObject, font);
            Util.SetLabelInfo(messageLabel, message, depth + 3, new Vector3(-142f, 11f, 0f), 26, 0, 0, UIWidget.Pivot.Left);
            messageLabel.color = Def.DEFAULT_MESSAGE_COLOR;

            // アイコン
            backOut = Util.CreateSprite("RecieveIcon", boardImage.gameObject, buttonAtlas);
            Util.SetSpriteInfo(backOut, spriteName, depth + 3, new Vector3(-120f, -44f, 0f), Vector3.one, false);
            backOut.SetDimensions(54, 54);

            if (giftItem.expired != null)
            {
                messageLabel = Util.CreateLabel("Message", boardImage.gameObject, font);
                DateTime now = System.DateTime.Now;
                // Days from now to the expiry: 1 or fewer shows Gift_RemainingToday, and 3 shows
                // Gift_Remaining formatted with 3.
                long diffDay = DateTimeUtil.BetweenDays0(now, giftItem.expired.Value);
                string remainingText = string.Empty;
                if (diffDay <= 1)
                {
                    remainingText = Localization.Get("Gift_RemainingToday");
                }
                else
                {
                    remainingText = string.Format(Localization.Get("Gift_Remaining"), diffDay);
                }
                Util.SetLabelInfo(messageLabel, remainingText, depth + 3, new Vector3(84f, -44f, 0f), 22, 0, 0, UIWidget.Pivot.Right);
                messageLabel.color = Color.red;
            }

            // はいボタン
            UIButton okButton = Util.CreateJellyImageButton("ButtonOK", boardImage.gameObject, atlas);
            Util.SetImageButtonInfo(okButton, buttonImage, buttonImage, buttonImage, depth + 5, new Vector3(173f, -43f, 0f), Vector3.one);
            Util.AddImageButtonMessage(okButton, this, "OnReceiveGiftPushed", UIButtonMessage.Trigger.OnClick);
        }
    }

    /// <summary>
    /// フレンドの項目を作る
    /// </summary>
    private void OnCreateItem_Friend(GameObject itemGO, int index, SMVerticalListItem item, SMVerticalListItem lastItem)
    {
        // Builds one SEND row for a friend: picture or portrait, name, a "one heart" line and a
        // send button routed to OnSendGiftPushed.
        BIJImage imageData = ResourceManager.LoadImage("ICON").Image;
        BIJImage atlas = ResourceManager.LoadImage("HUD").Image;
        UIFont font = GameMain.LoadFont();
        // 背景用
        int depth = mBaseDepth + 5;
        UISprite boardImage = null;
        // アイコン用
        UISprite iconImage = null;
        string spriteName = string.Empty;
        string buttonImage = string.Empty;
        mGame = GameMain.Instance;
        boardImage = Util.CreateSprite("FriendBoard", itemGO, atlas);
        Util.SetSpriteInfo(boardImage, "instruction_panel2", mBaseDepth + 1, new Vector3(-10f, 0f, 0f), Vector3.one, false);
        boardImage.type = UIBasicSprite.Type.Sliced;
        boardImage.SetDimensions(434, 108);

        GiftListItem friendItem = item as GiftListItem;
        UILabel messageLabel;

        float itemWidth = mGiftItemList.mList.cellWidth;
        float itemHeight = mGiftItemList.mList.cellHeight;

        //背景部品
        UISprite backSprite = Util.CreateSprite("Back", itemGO, atlas);
        Util.SetSpriteInfo(backSprite, "null", mBaseDepth + 1, Vector3.zero, Vector3.one , false);
        
        // サイズの指定
        backSprite.width = (int)itemWidth;
        backSprite.height = (int)itemHeight;

        MyFriend friend = friendItem.friend;
        // A row without a friend is logged and left holding only its board and back sprite.
        if( friend == null )
        {
            BIJLog.E("friend is null!!");
            return;
        }

        //フレンドのキャラアイコン
        int spriteID = 0;
        bool isCompanionIcon = false;

        // IconID of 10000 or more draws the SNS picture or default sprite plus a companion badge
        // at index IconID − 10000; smaller IDs draw the companion portrait with a level sprite
        // and, when Fbid is set, the SNS mark.
        if (friend.Data.IconID >= 10000)
        {
            // SNSアイコンとキャラアイコン
            if( friend.Icon != null )
            {
                UITexture iconTexture = Util.CreateGameObject("Icon", boardImage.gameObject).AddComponent<UITexture>();
                iconTexture.depth = (depth + 2);
                iconTexture.transform.localPosition = new Vector3(-170f, -8f, 0f);
                iconTexture.mainTexture = friend.Icon;
                iconTexture.SetDimensions(70, 70);
            }
            else
            {
                UISprite board = Util.CreateSprite("FriendIcon", boardImage.gameObject, imageData);
                Util.SetSpriteInfo(board, "icon_chara_facebook", depth + 1, new Vector3(-170f, -8f, 0f), Vector3.one, false);
                board.SetDimensions(70, 70);
            }

            spriteID = friend.Data.IconID - 10000;
            if (spriteID >= mGame.mCompanionData.Count)
            {
                spriteID = 0;
            }
            spriteName = mGame.mCompanionData[spriteID].iconName;


            UISprite rightTopChara = Util.CreateSprite("RightTopIcon", boardImage.gameObject, imageData);
            Util.SetSpriteInfo(rightTopChara, spriteName, depth + 3, new Vector3(-141f, 16f, 0f), Vector3.one, false);
            rightTopChara.SetDimensions(45, 45);

            isCompanionIcon = true;
        }
        else{
            spriteID = friend.Data.IconID;
        }
        if (isCompanionIcon == false)
        {
            if (spriteID >= mGame.mCompanionData.Count)
            {
                spriteID = 0;
            }
            spriteName = mGame.mCompanionData[spriteID].iconName;
            iconImage = Util.CreateSprite("Icon", boardImage.gameObject, imageData);
            Util.SetSpriteInfo(iconImage, spriteName, depth + 2, new Vector3(-160f, 3f, 0f), Vector3.one, false);
            iconImage.SetDimensions(84, 84);

            // レベル表示
            if (friend.Data.IconLevel > 0)
            {
                spriteName = "lv_" + friend.Data.IconLevel;
            }
            else
            {
                spriteName = "lv_1";
            }
			
            UISprite atlasSprite = Util.CreateSprite("Icon", boardImage.gameObject, imageData);
            Util.SetSpriteInfo(atlasSprite, spriteName, depth + 3, new Vector3(-160f, -32f, 0f), Vector3.one, false);

			if ( !string.IsNullOrEmpty(friend.Data.Fbid) )
			{
				string strFbIcon = "icon_sns00_mini";
				UISprite spriteFriendIcon = Util.CreateSprite("FacebookIcon", iconImage.gameObject, imageData);
				Util.SetSpriteInfo(spriteFriendIcon,strFbIcon, depth + 4, new Vector3(25f, 25f, 0f), Vector3.one, false);
			}
        }

        // 枠メッセージ
        messageLabel = Util.CreateLabel("FriendName", boardImage.gameObject, font);
        Util.SetLabelInfo(messageLabel, friend.Data.Name, depth + 3, new Vector3(48f, 24f, 0f), 26, 0, 0, UIWidget.Pivot.Center);
        messageLabel.color = Def.DEFAULT_MESSAGE_COLOR;
        messageLabel.overflowMethod = UILabel.Overflow.ShrinkContent;   // 幅足りなかったら縮小
        messageLabel.SetDimensions(290, 26);
        
        spriteName = "icon_heart";
        buttonImage = "LC_button_send";

        // 送るハートの表示
        string message = string.Empty;
        string heartName = string.Empty;
        StringUtils.CheckPlural(1, ref heartName);
        // The quantity shown is always 1, the amount OnSendGiftPushed sends.
        message = heartName + " " + Localization.Get("Purchase_mul") + " " + 1;

        // 区切り線
        UISprite backOut = Util.CreateSprite("Linetop", boardImage.gameObject, atlas);
        Util.SetSpriteInfo(backOut, "line00", depth + 3, new Vector3(48f, 7f, 0f), Vector3.one, false);
        backOut.type = UIBasicSprite.Type.Sliced;
        backOut.SetDimensions(292, 6);

        // メッセージ
        messageLabel = Util.CreateLabel("Message", boardImage.gameObject, font);
        Util.SetLabelInfo(messageLabel, message, depth + 3, new Vector3(-34f, -28f, 0f), 26, 0, 0, UIWidget.Pivot.Center);
        messageLabel.color = Def.DEFAULT_MESSAGE_COLOR;

        backOut = Util.CreateSprite("RecieveIcon", boardImage.gameObject, atlas);
        Util.SetSpriteInfo(backOut, spriteName, depth + 3, new Vector3(-78f, -22f, 0f), Vector3.one, false);
        backOut.SetDimensions(54, 54);
        // The NEW badge appears while the status is NOTIFY, and NewFriendNotified is called as the
        // row is built.
        if (mGame.mPlayer.GetNewFriendNotifyStatus(friend.Data.UUID) == Player.NOTIFICATION_STATUS.NOTIFY)
        {
            mGame.mPlayer.NewFriendNotified(friend.Data.UUID);
            backOut = Util.CreateSprite("NewIcon", boardImage.gameObject, atlas);
            Util.SetSpriteInfo(backOut, "icon_new", depth + 3, new Vector3(0f, 54f, 0f), Vector3.one, false);
        }

		UIButton sendButton = Util.CreateJellyImageButton("ButtonSend", boardImage.gameObject, atlas );
		Util.SetImageButtonInfo(sendButton, buttonImage, buttonImage, buttonImage, depth + 5, new Vector3(135f, -22f, 0f), Vector3.one);
		Util.AddImageButtonMessage(sendButton, this, "OnSendGiftPushed", UIButtonMessage.Trigger.OnClick);
    }

    /// <summary>
    /// オープンが終了したとき
    /// </summary>
    public override void OnOpenFinished()
    {
        // The list is built only once opening has finished, for the Mode chosen in BuildDialog;
        // FirstGiftTab is then reset to NONE.
        ChangeMode(Mode);
        mGame.FirstGiftTab = GameMain.GiftUIMode.NONE;
    }
    /// <summary>
    /// クローズが終了したとき
    /// </summary>
    public override void OnCloseFinished()
    {
        // コールバック
        if (mCallback != null)
        {
            // The callback gets the final flags before the dialog object is destroyed.
            mCallback(mStageOpenGiftReceived, mFriendHelpApply, mFriendHelpSuccess);
        }
        
        Destroy(gameObject);
    }

    public override void Close()
    {
        // Mirrors ChangeMode's clearing for the tab open at close, destroys the list, and saves if
        // any attention flag is still set, so attention changes are stored even without a tab
        // switch.
        base.Close();
		if (mGiftItemList != null)
		{
			GameMain.SafeDestroy(mGiftItemList.gameObject);
			mGiftItemList = null;
		}

        // タブを終了する
        if (Mode == GameMain.GiftUIMode.RECEIVE)
        {
            mGame.ClearModifiedGifts(GameMain.GiftUIMode.RECEIVE);
        }
        else if (Mode == GameMain.GiftUIMode.RESCUE)
        {
            mGame.ClearModifiedGifts(GameMain.GiftUIMode.RESCUE);
        }
        if (mAttentionSaveFlgRescue || mAttentionSaveFlgSend ||  mAttentionSaveFlgReceive )
        {
            mGame.Save();
        }
    }

    // バックキー
    public override void OnBackKeyPress()
    {
        // The back key takes the same gated path as the cancel button.
        OnCancelPushed(null);
    }

    // 閉じるボタン
    public void OnCancelPushed(GameObject go)
    {
        // Closing is refused while busy or outside MAIN, so the dialog cannot close while a
        // request or popup is pending.
        if (GetBusy())
        {
            return;
        }

        if (mState.GetStatus() != STATE.MAIN)
        {
            return;
        }
        mGame.PlaySe("SE_NEGATIVE");
        Close();
    }

    // タブの表示を切り替える
    private void ActivateTab(GameMain.GiftUIMode mode)
    {
        // The active tab is drawn white at mBaseDepth + 1 and the others gray at mBaseDepth − 1,
        // so the selected tab draws above its neighbours. NONE changes nothing.
        switch (mode)
        {
        case GameMain.GiftUIMode.RECEIVE:
            Util.SetImageButtonColor(mTabButtonReceive, Color.white);
            Util.SetImageButtonColor(mTabButtonSend, Color.gray);
            Util.SetImageButtonColor(mTabButtonRescue, Color.gray);
			mTabButtonReceive.gameObject.GetComponent<UISprite>().depth = mBaseDepth + 1;
			mTabButtonSend.gameObject.GetComponent<UISprite>().depth = mBaseDepth - 1;
			mTabButtonRescue.gameObject.GetComponent<UISprite>().depth = mBaseDepth - 1;
            break;
        case GameMain.GiftUIMode.SEND:
            Util.SetImageButtonColor(mTabButtonReceive, Color.gray);
            Util.SetImageButtonColor(mTabButtonSend, Color.white);
            Util.SetImageButtonColor(mTabButtonRescue, Color.gray);
			mTabButtonReceive.gameObject.GetComponent<UISprite>().depth = mBaseDepth - 1;
			mTabButtonSend.gameObject.GetComponent<UISprite>().depth = mBaseDepth + 1;
			mTabButtonRescue.gameObject.GetComponent<UISprite>().depth = mBaseDepth - 1;
            break;
        case GameMain.GiftUIMode.RESCUE:
            Util.SetImageButtonColor(mTabButtonReceive, Color.gray);
            Util.SetImageButtonColor(mTabButtonSend, Color.gray);
            Util.SetImageButtonColor(mTabButtonRescue, Color.white);
			mTabButtonReceive.gameObject.GetComponent<UISprite>().depth = mBaseDepth - 1;
			mTabButtonSend.gameObject.GetComponent<UISprite>().depth = mBaseDepth - 1;
			mTabButtonRescue.gameObject.GetComponent<UISprite>().depth = mBaseDepth + 1;
            break;
        default:
            break;
        }
    }

    // 受信タブ
    public void OnReceiveTabPushed()
    {
        // The tab switches only when not busy, in MAIN and after mJelly reports its move finished;
        // pressing the current tab does nothing.
        if (GetBusy())
        {
            return;
        }

        if (mState.GetStatus() != STATE.MAIN)
        {
            return;
        }
		
		if (!mJelly.IsMoveFinished())
        {
			return;
		}

        if (Mode != GameMain.GiftUIMode.RECEIVE)
        {
            mGame.PlaySe("SE_POSITIVE");
            GameMain.GiftUIMode newMode = GameMain.GiftUIMode.RECEIVE;
            ActivateTab(newMode);
            ChangeMode(newMode);
        }
    }

    // 送信タブ
    public void OnSendTabPushed()
    {
        // SetLayout runs before the gates, so it is applied even when the press itself is ignored.
        SetLayout(Util.ScreenOrientation);
        if (GetBusy())
        {
            return;
        }

        if (mState.GetStatus() != STATE.MAIN)
        {
            return;
        }

		if (!mJelly.IsMoveFinished())
        {
			return;
		}

        if (Mode != GameMain.GiftUIMode.SEND)
        {
            mGame.PlaySe("SE_POSITIVE");
            GameMain.GiftUIMode newMode = GameMain.GiftUIMode.SEND;
            ActivateTab(newMode);
            ChangeMode(newMode);
        }
    }

    // 救出タブ
    public void OnRescueTabPushed()
    {
        // Same gates as the other tab handlers.
        if (GetBusy())
        {
            return;
        }

        if (mState.GetStatus() != STATE.MAIN)
        {
            return;
        }

		if (!mJelly.IsMoveFinished())
        {
			return;
		}

        if (Mode != GameMain.GiftUIMode.RESCUE)
        {
            mGame.PlaySe("SE_POSITIVE");
            GameMain.GiftUIMode newMode = GameMain.GiftUIMode.RESCUE;
            ActivateTab(newMode);
            ChangeMode(newMode);
        }
    }

    public void OnReceiveGiftPushed(GameObject go)
    {
        // Claims a gift from a RECEIVE row. An ItemID of MESSAGE0 adds the amount to the current
        // value; any other ItemID replaces the current value by subtracting it and then adding the
        // gift. isRemoveGift stays true unless the claim waits on the server or leaves a heart
        // remainder.
        if (GetBusy())
        {
            return;
        }

        if (mState.GetStatus() != STATE.MAIN)
        {
            return;
        }

        GiftListItem giftItem = mGiftItemList.FindListItem(go) as GiftListItem;
        if (giftItem == null)
        {
            return;
        }

        mGame.PlaySe("SE_POSITIVE");

        // ギフトを削除するかどうか
        bool isRemoveGift = true;
        bool isUpdate = false;
        AccessoryData accData = null;
        // accData is read from mAccessoryData indexed by ItemKind for every gift, before the
        // category is checked; the HEART_PIECE branch replaces it.
        accData = mGame.mAccessoryData[giftItem.gift.Data.ItemKind];
        int pieceCount = accData.GetGotIDByNum();
        // pieceCount = units per accessory × quantity. For example, 3 pieces each × 2 gives 6.
        pieceCount = pieceCount * giftItem.gift.Data.Quantity;
        if (giftItem.gift.Data.ItemID == (int)Def.CONSUME_KIND.MESSAGE0)
        {
            // 加算して受け取る
            switch (giftItem.gift.Data.ItemCategory)
            {
            case((int)Def.ITEM_CATEGORY.CONSUME):
                // SC goes through the server: the row is selected and SubcurrencyCharge is called
                // with the gift's RemoteID. A false return fails at once; otherwise WAIT holds
                // until Server_OnBuySC queues the result, and the gift stays until
                // ReceiveSCSuccess removes it.
                if( giftItem.gift.Data.ItemKind == ((int)Def.CONSUME_ID.SUB_CURRENCY))
                {
                    // SC受け取り
                    isRemoveGift = false;
                    mSelectedGiftItem = giftItem;
                    mSelectedGiftItem.sendCategory = giftItem.gift.Data.ItemCategory;
                    mSelectedGiftItem.sendkind = giftItem.gift.Data.ItemKind;
                    if (ServerIAP.SubcurrencyCharge(new int[] { giftItem.gift.Data.RemoteID }) == false)
                    {
					    ReceiveSCFail();
                        return;
                    }
                    else
                    {
                        mState.Reset(STATE.WAIT, true);
                    }
                }
                else if( giftItem.gift.Data.ItemKind == ((int)Def.CONSUME_ID.HEART)
                      || giftItem.gift.Data.ItemKind == ((int)Def.CONSUME_ID.HEART_EX))
                {
                    // 上限を超える場合
                    if (mGame.mPlayer.LifeCount + giftItem.gift.Data.Quantity > mGame.mPlayer.MaxLifeCount)
                    {
                        int overflow = mGame.mPlayer.MaxLifeCount - mGame.mPlayer.LifeCount;
                        mGame.mPlayer.AddLifeCount(overflow);
                        giftItem.gift.Data.Quantity -= overflow;

                        mConfirmDialog = Util.CreateGameObject("OverHeartDialog", ParentGameObject).AddComponent<ConfirmDialog>();
                        mConfirmDialog.Init(Localization.Get("Send_heart_MaxError_Title"),
                            Localization.Get("Send_heart_MaxError_Desc"),
                            ConfirmDialog.CONFIRM_DIALOG_STYLE.OK_ONLY, true);

                        mConfirmDialog.SetClosedCallback(OnConfirmDialogClosed);
                        EnableList(false);
                        mState.Reset(STATE.WAIT, true);
                        isRemoveGift = false;
                        isUpdate = true;
                    }
                    else
                    {
                        mGame.mPlayer.AddLifeCount(giftItem.gift.Data.Quantity);
                    }
                }
                else if( giftItem.gift.Data.ItemKind == ((int)Def.CONSUME_ID.GROWUP))
                {
                    mGame.mPlayer.AddGrowup(giftItem.gift.Data.Quantity);
                }
                else if( giftItem.gift.Data.ItemKind == ((int)Def.CONSUME_ID.GROWUP_PIECE))
                {
                    // The pieces are added first; the stamp dialog then shows them, and its close
                    // handler may lead into the growup partner dialogs.
                    mGame.mPlayer.AddGrowupPiece(pieceCount);
                    
                    mGetStampDialog = Util.CreateGameObject("GetStampDialog", this.gameObject).AddComponent<GetStampDialog>();
                    mGetStampDialog.Init(accData, pieceCount, true, false, true, 0);
                    mGetStampDialog.SetClosedCallback(OnGetStampDialogClosed);
                }
                else if( giftItem.gift.Data.ItemKind == ((int)Def.CONSUME_ID.HEART_PIECE))
                {
                    // Heart pieces show the HEART_PIECE accessory entry in the stamp dialog.
                    accData = mGame.mAccessoryData[(int)Def.CONSUME_ID.HEART_PIECE];
                    mGame.mPlayer.AddHeartPiece(pieceCount);
                    
                    mGetStampDialog = Util.CreateGameObject("GetStampDialog", this.gameObject).AddComponent<GetStampDialog>();
                    mGetStampDialog.Init(accData, pieceCount, true, false, false, 0);
                    mGetStampDialog.SetClosedCallback(OnGetStampDialogClosed);
                }
                else if( giftItem.gift.Data.ItemKind == ((int)Def.CONSUME_ID.ROADBLOCK_KEY))
                {
                    mGame.mPlayer.AddRoadBlockKey(giftItem.gift.Data.Quantity);
                }
                else if (giftItem.gift.Data.ItemKind == ((int)Def.CONSUME_ID.ROADBLOCK_TICKET))
                {
                    mGame.mPlayer.AddRoadBlockTicket(giftItem.gift.Data.Quantity);
                }
                else if (giftItem.gift.Data.ItemKind == ((int)Def.CONSUME_ID.TROPHY))
                {
                    mGame.mPlayer.AddTrophy(giftItem.gift.Data.Quantity);
                }
                break;
            case ((int)Def.ITEM_CATEGORY.FREE_BOOSTER):
                // FromObject falls back to NONE for an unknown kind, and NONE grants nothing.
                Def.BOOSTER_KIND boosterKind = EnumHelper.FromObject<Def.BOOSTER_KIND>(giftItem.gift.Data.ItemKind, Def.BOOSTER_KIND.NONE);
                if (boosterKind != Def.BOOSTER_KIND.NONE)
                {
                    mGame.mPlayer.AddFreeBoosterNum(boosterKind, giftItem.gift.Data.Quantity);
                }
                break;
            // BOOSTER and ROADBLOCK_RES grant nothing here; the gift is still removed, and a
            // booster is logged through GetBoost below.
            case ((int)Def.ITEM_CATEGORY.BOOSTER):
                break;
            case ((int)Def.ITEM_CATEGORY.ROADBLOCK_RES):
                break;
            case ((int)Def.ITEM_CATEGORY.PRESENT_HEART):
                if (giftItem.gift.Data.ItemKind == ((int)Def.CONSUME_ID.HEART)
                 || giftItem.gift.Data.ItemKind == ((int)Def.CONSUME_ID.HEART_EX))
                {
                    // 上限を超える場合
                    if (mGame.mPlayer.LifeCount + giftItem.gift.Data.Quantity > mGame.mPlayer.MaxLifeCount)
                    {
                        int overflow = mGame.mPlayer.MaxLifeCount - mGame.mPlayer.LifeCount;
                        mGame.mPlayer.AddLifeCount(overflow);
                        giftItem.gift.Data.Quantity -= overflow;

                        mConfirmDialog = Util.CreateGameObject("OverHeartDialog", ParentGameObject).AddComponent<ConfirmDialog>();
                        mConfirmDialog.Init(Localization.Get("Send_heart_MaxError_Title"),
                            Localization.Get("Send_heart_MaxError_Desc"),
                            ConfirmDialog.CONFIRM_DIALOG_STYLE.OK_ONLY, true);

                        mConfirmDialog.SetClosedCallback(OnConfirmDialogClosed);
                        EnableList(false);
                        mState.Reset(STATE.WAIT, true);

                        isRemoveGift = false;
                        isUpdate = true;
                    }
                    else
                    {
                        mGame.mPlayer.AddLifeCount(giftItem.gift.Data.Quantity);
                    }
                }
                break;
            }
        }
        else
        {
            // 現在の値を置き換えて受け取る
            int current = 0;
            switch (giftItem.gift.Data.ItemCategory)
            {
            case ((int)Def.ITEM_CATEGORY.CONSUME):
                if (giftItem.gift.Data.ItemKind == ((int)Def.CONSUME_ID.SUB_CURRENCY))
                {
                    // SC受け取り
                    isRemoveGift = false;
                    mSelectedGiftItem = giftItem;
                    mSelectedGiftItem.sendCategory = giftItem.gift.Data.ItemCategory;
                    mSelectedGiftItem.sendkind = giftItem.gift.Data.ItemKind;
                    if (ServerIAP.SubcurrencyCharge(new int[] { giftItem.gift.Data.RemoteID }) == false)
                    {
                        ReceiveSCFail();
                        return;
                    }
                    else
                    {
                        mState.Reset(STATE.WAIT, true);
                    }
                }
                else if (giftItem.gift.Data.ItemKind == ((int)Def.CONSUME_ID.GROWUP))
                {
                    current = mGame.mPlayer.GrowUp;
                    mGame.mPlayer.SubGrowup(current);
                    mGame.mPlayer.AddGrowup(giftItem.gift.Data.Quantity);
                }
                else if (giftItem.gift.Data.ItemKind == ((int)Def.CONSUME_ID.GROWUP_PIECE))
                {
                    current = mGame.mPlayer.GrowUpPiece;
                    mGame.mPlayer.SubGrowupPiece(current);
                    mGame.mPlayer.AddGrowupPiece(pieceCount);
                }
                else if (giftItem.gift.Data.ItemKind == ((int)Def.CONSUME_ID.HEART_PIECE))
                {
                    current = mGame.mPlayer.HeartUpPiece;
                    mGame.mPlayer.SubHeartPiece(current);
                    mGame.mPlayer.AddHeartPiece(pieceCount);
                }
                else if (giftItem.gift.Data.ItemKind == ((int)Def.CONSUME_ID.ROADBLOCK_KEY))
                {
                    current = mGame.mPlayer.RoadBlockKey;
                    mGame.mPlayer.SubRoadBlockKey(current);
                    mGame.mPlayer.AddRoadBlockKey(giftItem.gift.Data.Quantity);
                }
                else if (giftItem.gift.Data.ItemKind == ((int)Def.CONSUME_ID.ROADBLOCK_TICKET))
                {
                    current = mGame.mPlayer.RoadBlockTicket;
                    mGame.mPlayer.SubRoadBlockTicket(current);
                    mGame.mPlayer.AddRoadBlockTicket(giftItem.gift.Data.Quantity);
                }
                else if (giftItem.gift.Data.ItemKind == ((int)Def.CONSUME_ID.TROPHY))
                {
                    // TotalTrophy is a long and is cast to int for the subtraction.
                    long trophy = mGame.mPlayer.TotalTrophy;
                    mGame.mPlayer.SubTrophy((int)trophy);
                    mGame.mPlayer.AddTrophy(giftItem.gift.Data.Quantity);
                }
                else if (giftItem.gift.Data.ItemKind == ((int)Def.CONSUME_ID.TOTAL_TROPHY))
                {
                    long trophy = mGame.mPlayer.TotalTrophy;
                    mGame.mPlayer.SubTrophy((int)trophy);
                    mGame.mPlayer.AddTrophy(giftItem.gift.Data.Quantity);
                }
                break;
            case ((int)Def.ITEM_CATEGORY.FREE_BOOSTER):
                // The current count from GetBoosterNum is subtracted before the NONE check; free
                // boosters are then added only for a known kind.
                Def.BOOSTER_KIND setBoosterKind = EnumHelper.FromObject<Def.BOOSTER_KIND>(giftItem.gift.Data.ItemKind, Def.BOOSTER_KIND.NONE);
                current = mGame.mPlayer.GetBoosterNum(setBoosterKind);
                mGame.mPlayer.SubBoosterNum(setBoosterKind, current);
                if (setBoosterKind != Def.BOOSTER_KIND.NONE)
                {
                    mGame.mPlayer.AddFreeBoosterNum(setBoosterKind, giftItem.gift.Data.Quantity);
                }
                break;
            case ((int)Def.ITEM_CATEGORY.BOOSTER):
                break;
            case ((int)Def.ITEM_CATEGORY.ROADBLOCK_RES):
                break;
            case ((int)Def.ITEM_CATEGORY.ACCESSORY):
                // Grants the accessory; a wallpaper also grants each of its pieces. The notice
                // count is set to the player's accessory count, and the stage-open flag is raised
                // for the close callback.
                accData = mGame.GetAccessoryData(giftItem.gift.Data.ItemKind);
                mGame.mPlayer.AddAccessoryFromGift(accData);
                if (accData.AccessoryType == AccessoryData.ACCESSORY_TYPE.WALL_PAPER)
                {
                    // 壁紙のピースも付与する
                    List<AccessoryData> pieces = mGame.GetWallPaperPieces(accData.GetWallPaperIndex());
                    for (int i = 0; i < pieces.Count; i++)
                    {
                        mGame.mPlayer.AddAccessoryFromGift(pieces[i]);
                    }
                }
                mGame.mPlayer.Data.UnlockAccessoriesNoticeCount = mGame.mPlayer.Data.Accessories.Count;
                mStageOpenGiftReceived = true;
                break;
            case ((int)Def.ITEM_CATEGORY.COMPANION):
                // Grants the first partner accessory whose companion ID matches ItemKind; the
                // partner achievement check and the flag run even when none matches.
                List<AccessoryData> partners = mGame.GetAccessoryByType(AccessoryData.ACCESSORY_TYPE.PARTNER);
                for (int i = 0; i < partners.Count; i++)
                {
                    if (partners[i].GetCompanionID() == giftItem.gift.Data.ItemKind)
                    {
                        mGame.mPlayer.AddAccessoryFromGift(partners[i]);
                        break;
                    }
                }
                mGame.AchievementPartnerUnlock();
                mStageOpenGiftReceived = true;
                break;
            case ((int)Def.ITEM_CATEGORY.SKIN):
                mGame.mPlayer.UnlockSkin(giftItem.gift.Data.ItemKind);
                break;
            case ((int)Def.ITEM_CATEGORY.STAGE_OPEN):
                // Series comes from ItemKind, falling back to SM_FIRST. The clear data stores
                // Quantity as stars and a score of 0, and the stage becomes UNLOCK unless it is
                // already CLEAR.
                Def.SERIES series = EnumHelper.FromObject<Def.SERIES>(giftItem.gift.Data.ItemKind, Def.SERIES.SM_FIRST);
                int stageNo = giftItem.gift.Data.ItemID;
                PlayerMapData mapData;
                int stageNum;
                int subNum;
                if (Def.IsEventSeries(series))
                {
                    // イベントステージ
                    int eventID;
                    short courseNo;
                    // Event stages are split into event ID, course, stage and sub number; the
                    // course's map data is updated, stored back into CourseData and then written
                    // with SetMapData for the event.
                    Def.SplitServerStageNo(stageNo, out eventID, out courseNo, out stageNum, out subNum);
                    PlayerEventData eventData;
                    mGame.mPlayer.Data.GetMapData(series, eventID, out eventData);
                    PlayerEventClearData eventClearData = new PlayerEventClearData(eventID, courseNo);
                    eventClearData.StageNo = Def.GetStageNo(stageNum, subNum);
                    eventClearData.Series = series;
                    eventClearData.HightScore = 0;
                    eventClearData.GotStars = giftItem.gift.Data.Quantity;
                    mapData = eventData.CourseData[courseNo];
                    mGame.mPlayer.AddStageClearData(eventClearData);
                    if (mapData.StageStatus.ContainsKey(eventClearData.StageNo))
                    {
                        if (mapData.StageStatus[eventClearData.StageNo] != Player.STAGE_STATUS.CLEAR)
                        {
                            mapData.StageStatus[eventClearData.StageNo] = Player.STAGE_STATUS.UNLOCK;
                        }
                    }
                    else
                    {
                        mapData.StageStatus.Add(eventClearData.StageNo, Player.STAGE_STATUS.UNLOCK);
                    }
                    eventData.CourseData[courseNo] = mapData;
                    mGame.mPlayer.Data.SetMapData(eventID, eventData);
                }
                else
                {
                    PlayerClearData clearData = null;
                    Def.SplitStageNo(stageNo, out stageNum, out subNum);
                    clearData = new PlayerClearData();
                    clearData.StageNo = Def.GetStageNo(stageNum, subNum);
                    clearData.Series = series;
                    clearData.HightScore = 0;
                    clearData.GotStars = giftItem.gift.Data.Quantity;
                    mGame.mPlayer.Data.GetMapData(series, out mapData);
                    mGame.mPlayer.AddStageClearData(clearData);
                    if (mapData.StageStatus.ContainsKey(clearData.StageNo))
                    {
                        if (mapData.StageStatus[clearData.StageNo] != Player.STAGE_STATUS.CLEAR)
                        {
                            mapData.StageStatus[clearData.StageNo] = Player.STAGE_STATUS.UNLOCK;
                        }
                    }
                    else
                    {
                        mapData.StageStatus.Add(clearData.StageNo, Player.STAGE_STATUS.UNLOCK);
                    }
                    mGame.mPlayer.Data.SetMapData(series, mapData);
                }
                mStageOpenGiftReceived = true;
                break;
            case ((int)Def.ITEM_CATEGORY.STAGE_OPEN_BUNDLE):
                // Only non-event series are handled: every stage from 1 to lastStage is cleared
                // with Quantity stars and unlocked unless already CLEAR. For an event series
                // nothing is granted, but the flag is still set.
                Def.SERIES bundleSeries = EnumHelper.FromObject<Def.SERIES>(giftItem.gift.Data.ItemKind, Def.SERIES.SM_FIRST);
                int lastStage = giftItem.gift.Data.ItemID;
                if (!Def.IsEventSeries(bundleSeries))
                {
                    PlayerMapData bundleMapData;
                    PlayerClearData bundleClearData = null;
                    mGame.mPlayer.Data.GetMapData(bundleSeries, out bundleMapData);
                    SMMapPageData pageData = GameMain.GetSeriesMapPageData(bundleSeries);
                    for (int stage = 1; stage <= lastStage; stage++)
                    {
                        bundleClearData = new PlayerClearData();
                        bundleClearData.StageNo = Def.GetStageNo(stage, 0);
                        bundleClearData.Series = bundleSeries;
                        bundleClearData.HightScore = 0;
                        bundleClearData.GotStars = giftItem.gift.Data.Quantity;
                        mGame.mPlayer.AddStageClearData(bundleClearData);
                        if (bundleMapData.StageStatus.ContainsKey(bundleClearData.StageNo))
                        {
                            if (bundleMapData.StageStatus[bundleClearData.StageNo] != Player.STAGE_STATUS.CLEAR)
                            {
                                bundleMapData.StageStatus[bundleClearData.StageNo] = Player.STAGE_STATUS.UNLOCK;
                            }
                        }
                        else
                        {
                            bundleMapData.StageStatus.Add(bundleClearData.StageNo, Player.STAGE_STATUS.UNLOCK);
                        }

                        // ロードブロックの進行
                        SMRoadBlockSetting roadBlock = pageData.GetRoadBlock(stage, 0, 0);
                        if (roadBlock != null)
                        {
                            if (lastStage > roadBlock.mStageNo)
                            {
                                int reachLevel = Def.GetStageNo(roadBlock.mStageNo, 0);
                                bundleMapData.RoadBlockReachLevel = reachLevel;
                                List<AccessoryData> roadBlockAccessories = mGame.GetRoadBlockAccessory(reachLevel);
                                for (int j = 0; j < roadBlockAccessories.Count; j++)
                                {
                                    mGame.mPlayer.AddAccessory(roadBlockAccessories[j]);
                                }
                                List<SMRoadBlockSetting> roadBlocks = new List<SMRoadBlockSetting>(pageData.RoadBlockDataList.Values);
                                roadBlocks.Sort((x, y) => x.RoadBlockID - y.RoadBlockID);
                                int nextIndex = roadBlock.RoadBlockID + 1;
                                if (nextIndex >= roadBlocks.Count)
                                {
                                    bundleMapData.NextRoadBlockLevel = Def.GetStageNo(999, 0);
                                }
                                else
                                {
                                    bundleMapData.NextRoadBlockLevel = roadBlocks[nextIndex].RoadBlockLevel;
                                    bundleMapData.RoadBlockReachLevel = roadBlock.RoadBlockLevel;
                                }
                            }
                            else if (lastStage == roadBlock.mStageNo)
                            {
                                bundleMapData.RoadBlockReachLevel = roadBlock.RoadBlockLevel;
                                bundleMapData.RoadBlockReachTime = DateTime.Now;
                            }
                        }
                    }
                    mGame.mPlayer.Data.SetMapData(bundleSeries, bundleMapData);
                }
                mStageOpenGiftReceived = true;
                break;
            }
        }


        if (isRemoveGift == true)
        {
            // Removes the gift, then logs a booster claim. The source maps to the getwhy code
            // passed to GetBoost (LOCAL 2, LOCAL_EVENT 3, REWARD 4, GIFT 6, LOCAL_MAP 7, SUPPORT
            // 99, others 0); nothing is logged with a NONE kind or a code of 0.
            mGame.mPlayer.RemoveGift(giftItem.gift);
            mGiftItemList.RemoveListItem(giftItem);
            // ブースター取得の記録
            if (giftItem.gift.Data.ItemCategory == (int)Def.ITEM_CATEGORY.CONSUME 
				|| giftItem.gift.Data.ItemCategory == (int)Def.ITEM_CATEGORY.BOOSTER)
            {
                Def.BOOSTER_KIND kind = Def.BOOSTER_KIND.NONE;
                int num = 0;
                int getwhy = 0;
                switch (giftItem.gift.GetGiftSource())
				{
				case GiftMailType.LOCAL:
                    getwhy = 2;
                    break;
                case GiftMailType.LOCAL_EVENT:
                    getwhy = 3;
                    break;
                case GiftMailType.REWARD:
                    getwhy = 4;
                    break;
                case GiftMailType.GIFT:
                    getwhy = 6;
                    break;
                case GiftMailType.LOCAL_MAP:
                    getwhy = 7;
                    break;
				case GiftMailType.SUPPORT:
					getwhy = 99;
                    break; 
				default:
                    break;
					
				}

                if (giftItem.gift.Data.ItemCategory == (int)Def.ITEM_CATEGORY.CONSUME)
                {
                    // アクセサリからブースターの種類を取得する
                    int accNo = giftItem.gift.Data.ItemKind;
                    // For CONSUME, the booster kind comes from the accessory whose ID is ItemKind,
                    // and only BOOSTER-type accessories yield one.
                    AccessoryData data = mGame.GetAccessoryData(accNo);
                    if (data.AccessoryType == AccessoryData.ACCESSORY_TYPE.BOOSTER)
                    {
                        data.GetBooster(out kind, out num);
                    }
                }
                else if (giftItem.gift.Data.ItemCategory == (int)Def.ITEM_CATEGORY.BOOSTER)
                {
                    kind = (Def.BOOSTER_KIND)giftItem.gift.Data.ItemKind;
                    num = giftItem.gift.Data.Quantity;
                }

                if (kind != Def.BOOSTER_KIND.NONE 
				& getwhy != 0)
                {
                    mGame.GetBoost(num, 0, getwhy, (int)kind);
                }
            }
            mGame.Save();

            // Rebuilds the RECEIVE list from the player's gifts, which also refreshes ordering and
            // the attention icons.
            ChangeMode(GameMain.GiftUIMode.RECEIVE);
        }
        else if (isUpdate)
        {
            // For a heart remainder, Reconstruct redraws the rows so the reduced quantity shows.
            mGiftItemList.Reconstruct();
            mGame.Save();
        }
    }

    public void OnSendGiftPushed(GameObject go)
    {
        // Sends one heart to the row's friend. The row is tagged PRESENT_HEART and HEART_EX and
        // selected, WAIT is entered, and a LOCAL gift is attached so SendGiftSuccess can read its
        // ItemID. The result arrives through NETWORK_00_xx, and a false return fails at once.
        if (GetBusy())
        {
            return;
        }

        if (mState.GetStatus() != STATE.MAIN)
        {
            return;
        }

        GiftListItem giftItem = mGiftItemList.FindListItem(go) as GiftListItem;
		if (giftItem != null)
		{
            mGame.PlaySe("SE_POSITIVE");
            giftItem.sendCategory = (int)Def.ITEM_CATEGORY.PRESENT_HEART;
            giftItem.sendkind = (int)Def.CONSUME_ID.HEART_EX;
            mSelectedGiftItem = giftItem;
            // ボタンをきかなくする
            mState.Reset(STATE.WAIT, true);

            // 通信
            GiftItemData itemData = new GiftItemData();
            itemData.FromID = mGame.mPlayer.UUID;
            itemData.Message = mGame.mPlayer.NickName;
            itemData.ItemCategory = (int)Def.ITEM_CATEGORY.PRESENT_HEART;
			itemData.ItemKind = (int)Def.CONSUME_ID.HEART_EX;
            itemData.ItemID = (int)Def.CONSUME_KIND.MESSAGE0;
            itemData.Quantity = 1;
            GiftItem gift = new GiftItem(GiftMailType.LOCAL);
            gift.Data = itemData;
            giftItem.gift = gift;
            int targetUUID = mSelectedGiftItem.friend.Data.UUID;
            if (Server.GiveGift(itemData, targetUUID) == false)
            {
                BIJLog.I("Server.GiveGift failed (HEART).");
                SendGiftFail();
            }
		}
    }

    private void OnSendAllPushed(GameObject go)
	{
		// Acts only when not busy, in MAIN, in the SEND tab and with at least one row; the
		// previous batch is cleared before SendHeartAll rebuilds it.
		if( GetBusy() ) 
		{
		    // busy is returned with in the case of the initialization or the processing of the communication.
            return;
		}
		   
		if (mState.GetStatus() != STATE.MAIN)
		{
		   // it is the communication, and is not possible in the case of the status that is not a wait status.
			return;
		}
        

		if( Mode != GameMain.GiftUIMode.SEND )
		{
			return;
		}
		
		if( mGiftItemList.items.Count<1 )
		{
			return;
		}

		mAllGiftItems.Clear();

		mGame.PlaySe("SE_POSITIVE");

		SendHeartAll();
	}

	private void SendHeartAll()
	{
		// One shared gift (LOCAL, PRESENT_HEART, HEART_EX, MESSAGE0, quantity 1) is sent to every
		// listed friend. The new mSelectedGiftItem only carries the category and kind for the
		// result handlers.
		GiftItem gift = new GiftItem(GiftMailType.LOCAL);
		gift.Data.FromID = mGame.mPlayer.UUID;
		gift.Data.Message = mGame.mPlayer.NickName;
		gift.Data.ItemCategory = (int)Def.ITEM_CATEGORY.PRESENT_HEART;
		gift.Data.ItemKind = (int)Def.CONSUME_ID.HEART_EX;
		gift.Data.ItemID = (int)Def.CONSUME_KIND.MESSAGE0;
		gift.Data.Quantity = 1;

		mSelectedGiftItem = new GiftListItem();
		mSelectedGiftItem.gift = gift;
		mSelectedGiftItem.sendCategory = gift.Data.ItemCategory;
		mSelectedGiftItem.sendkind = gift.Data.ItemKind;

		List<int> UUIDs = new List<int>();
		// Each listed row gives its friend's UUID to the request and is recorded in mAllGiftItems,
		// so the result handlers remove exactly these rows.
		for (int i = 0; i < mGiftItemList.items.Count; i++)
		{
			GiftListItem giftItem = mGiftItemList.items[i] as GiftListItem;
			UUIDs.Add(giftItem.friend.Data.UUID);
			giftItem.sendCategory = gift.Data.ItemCategory;
			giftItem.sendkind = gift.Data.ItemKind;

			mAllGiftItems.Add( giftItem );
		} 
		// WAIT is set before the call so no button acts while the request is pending;
		// SendGiftAllFail sets it again on an immediate failure.
		mState.Reset(STATE.WAIT, true);
		if (Server.GiveGiftAll(gift.Data, UUIDs) == false)
		{
			SendGiftAllFail();
		}
		else
	       {
		       // After the request is accepted, the send-all button is disabled; it is recreated
		       // only when ChangeMode rebuilds the tab.
		       if (mSendHeartAllFriend != null)
		       {
			       mSendHeartAllFriend.GetComponent<JellyImageButton>().SetButtonEnable(false);
				       }   
		   }
	}

    private void OnApplyPushed(GameObject go)
    {
        // Handles the accept or OK button on UsePlayerInfo rows, by the request's category.
        if (GetBusy())
        {
            return;
        }

        if (mState.GetStatus() != STATE.MAIN)
        {
            return;
        }

        GiftListItem giftItem = mGiftItemList.FindListItem(go) as GiftListItem;
        if (giftItem != null)
        {
            mGame.PlaySe("SE_POSITIVE");

            if (giftItem.gift != null)
            {
                bool isWaiting = false;
                switch ((Def.ITEM_CATEGORY)giftItem.gift.Data.ItemCategory)
                {
                case Def.ITEM_CATEGORY.FRIEND_REQ:
                    // フレンド申請
                    if (mGame.mPlayer.Friends.Count >= Constants.GAME_FRIEND_MAX)
                    {
                        mConfirmDialog = Util.CreateGameObject("LimitFriendDialog", this.gameObject).AddComponent<ConfirmDialog>();
                        mConfirmDialog.Init(Localization.Get("Approval_Friend_Title"), Localization.Get("Friend_Request_Result_Mine_Full"),
                                            ConfirmDialog.CONFIRM_DIALOG_STYLE.CLOSEBUTTON,
                                            true);

                        mConfirmDialog.SetClosedCallback(OnConfirmDialogClosed);
                        EnableList(false);
                        mState.Reset(STATE.WAIT, false);
                        return;
                    }
                    else
                    {
                        // Accepting sets the reply category to FRIEND_RES and selects the row
                        // before RegisterFriend, so the result handlers can find it.
                        giftItem.sendCategory = (int)Def.ITEM_CATEGORY.FRIEND_RES;
                        mSelectedGiftItem = giftItem;
                        isWaiting = true;
                        Network_ResponseFriendRequest(giftItem);
                    }
                    break;
                case Def.ITEM_CATEGORY.ROADBLOCK_REQ:
                    // ロードブロック
                    giftItem.sendCategory = (int)Def.ITEM_CATEGORY.ROADBLOCK_RES;
                    mSelectedGiftItem = giftItem;
                    isWaiting = true;
                    Network_ResponseRoadBlockRequest(giftItem);
                    break;
                case Def.ITEM_CATEGORY.STAGEHELP_REQ:
                    // フレンドヘルプの期限確認
                    bool isExpired = false;
                    // The expiry is checked again at press time, since the row's text was computed
                    // when it was built; a missing expiry counts as expired.
                    if (giftItem.expired != null)
                    {
                        DateTime limitTime = giftItem.expired.Value;
                        TimeSpan remaining = limitTime - System.DateTime.Now;
                        if (remaining.TotalSeconds < 0)
                        {
                            // 期限切れ
                            isExpired = true;
                        }
                    }
                    else
                    {
                        // 時間不明
                        isExpired = true;
                    }
                    
                    if (isExpired)
                    {
                        // 期限切れなら削除する
                        mGame.mPlayer.RemoveGift(giftItem.gift);
                        mGiftItemList.RemoveListItem(giftItem);

                        mConfirmDialog = Util.CreateGameObject("FriendHelpExpired", ParentGameObject).AddComponent<ConfirmDialog>();
                        mConfirmDialog.Init(Localization.Get("FriendHelp_TimeLimit_Title"),
                            Localization.Get("FriendHelp_TimeLimit_Desc"),
                            ConfirmDialog.CONFIRM_DIALOG_STYLE.OK_ONLY, true);

                        mConfirmDialog.SetClosedCallback(OnConfirmDialogClosed);
                        EnableList(false);
                        mState.Change(STATE.WAIT);
                    }
                    else
                    {
                        // An accepted stage help is handed to SetFriendHelp, and the dialog closes
                        // so the close callback reports friendhelp as true.
                        mGame.SetFriendHelp(giftItem.gift);
                        mFriendHelpApply = true; 

                        Close();
                    }
                    break;
                case Def.ITEM_CATEGORY.STAGEHELP_RES:
                    // フレンドヘルプ成功
                    PlayerClearData clearData = new PlayerClearData(); 
                    clearData.Series = (Def.SERIES)giftItem.gift.Data.ItemKind;
                    clearData.StageNo = giftItem.gift.Data.ItemID;
                    clearData.HightScore = 0;
                    clearData.GotStars = 0;
                    mGame.mPlayer.AddStageClearData(clearData);
                    mGame.mPlayer.SetClearStageInfo(giftItem.gift.Data.ItemID);
                    mGame.mPlayer.RemoveGift(giftItem.gift);
                    mGiftItemList.RemoveListItem(giftItem);
                    mGame.Save();
					mFriendHelpSuccess = true;

                    Close();
                    break;
                }

                // Only the server-backed paths enter WAIT here; the others have already closed or
                // opened a popup.
                if (isWaiting)
                {
                    mState.Reset(STATE.WAIT, true);
                }
            }
            else
            {
                // Rows without a gift, such as SEND-tab friends, are only logged.
                if (giftItem.friend != null)
                {
                    BIJLog.W("apply on myfriend is out of scope in OnApply.");
                }
                else
                {    
                    BIJLog.W("out of scope in OnApply.");
                }
            }
        }
    }

    private void OnRefusePushed(GameObject go)
    {
        // Refusing removes a friend or stage-help request from the list and the player's gifts and
        // saves; no reply is sent to the server. Other categories do nothing.
        if (GetBusy() )
        {
            return;
        }
        if (mState.GetStatus() != STATE.MAIN)
        {
            return;
        }

        GiftListItem giftItem = mGiftItemList.FindListItem(go) as GiftListItem;
        if (giftItem != null)
        {
            mGame.PlaySe("SE_NEGATIVE");

            if (giftItem.gift != null)
            {
                switch ((Def.ITEM_CATEGORY)giftItem.gift.Data.ItemCategory)
                {
                case Def.ITEM_CATEGORY.FRIEND_REQ:
                    // apply on friend
                    mGiftItemList.RemoveListItem(giftItem);
                    if (giftItem.gift != null)
                    {
                        mGame.mPlayer.RemoveGift(giftItem.gift);
                        mGame.Save();
                    }
                    break;
                case Def.ITEM_CATEGORY.STAGEHELP_REQ:
                    // apply stagehelp
                    mGiftItemList.RemoveListItem(giftItem);
                    if (giftItem.gift != null)
                    {
                        mGame.mPlayer.RemoveGift(giftItem.gift);
                        mGame.Save();
                    }
                    break;
                }
            }
            else
            {
                if (giftItem.friend != null)
                {
                    BIJLog.W("apply on myfriend is out of scope in OnRefuse.");
                }
                else
                {    
                    BIJLog.W("out of scope in OnRefuse.");
                }
            }
        }
    }

    private void OnConfirmDialogClosed(ConfirmDialog.SELECT_ITEM item)
    {
        // Shared close handler for every ConfirmDialog except the SNS error popup: it shows the
        // list, forgets the popup and returns to MAIN.
        EnableList(true);
        mConfirmDialog = null;
        mState.Change(STATE.MAIN);
    }

    private void EnableList(bool enabled)
    {
        // Does nothing when no list exists.
        if (mGiftItemList == null)
        {
            return;
        }
        NGUITools.SetActive(mGiftItemList.gameObject, enabled);
    }

    // 閉じた通知を受け取るコールバックを設定
    public void SetClosedCallback(GiftDialog.OnDialogClosed callback)
    {
        // Replaces any callback set earlier; only the last one is called in OnCloseFinished.
        mCallback = callback;
    }

    private void GiftAccessorySetItem(int a_id, int a_quantity, out string spriteName, out string buttonImage, out string message)
    {
        // Sets the display texts for an ACCESSORY gift. An ID outside mAccessoryData leaves all
        // three outputs empty; for an ID in range, buttonImage ends as LC_button_receive whatever
        // the type.
        AccessoryData accData = null;
        spriteName = string.Empty;
        buttonImage = string.Empty;
        message = string.Empty;

        int accessoryid = a_id;
        if (mGame.mAccessoryData.Count > accessoryid)
        {
            
            int boosterIndex = 0;
            int boosterCount = 0;

            accData = mGame.mAccessoryData[accessoryid];

            switch (accData.AccessoryType)
            {
                case AccessoryData.ACCESSORY_TYPE.PARTNER:
                    // パートナー
                    CompanionData companionCharacter = null;
                    // GotID must hold a numeric companion index, since int.Parse throws for
                    // anything else; the text is set only while that companion is still locked.
                    int charaid = int.Parse(accData.GotID);
                    if (mGame.mPlayer.IsCompanionUnlock(charaid) == false)
                    {
                        companionCharacter = mGame.mCompanionData[charaid];
                        message = string.Format(Localization.Get("Collection_KindName3"), Localization.Get(companionCharacter.name));
                        spriteName = companionCharacter.iconName;
                        buttonImage = "LC_button_receive";
                    }
                    break;
                case AccessoryData.ACCESSORY_TYPE.BOOSTER:
                    // ブースター
                    Def.BOOSTER_KIND boosterKind = Def.BOOSTER_KIND.NONE;
                    // The booster kind read from the accessory indexes mBoosterData, and the
                    // number shown is the gift quantity.
                    accData.GetBooster(out boosterKind, out boosterCount);
                    boosterIndex = (int)boosterKind;
                    BoosterData boosterData = mGame.mBoosterData[boosterIndex];                    
                    message = string.Format(Localization.Get(boosterData.name) + " " + Localization.Get("Purchase_mul") + " " + a_quantity, new object[0]);
                    spriteName = boosterData.iconBuy;
                    break;
                case AccessoryData.ACCESSORY_TYPE.GEM:
                    message = string.Format(Localization.Get("Gift_ItemNameSD") + " " + Localization.Get("Purchase_mul") + " " + a_quantity, new object[0]);
                    spriteName = "icon_currency_jem";
                    break;
                case AccessoryData.ACCESSORY_TYPE.HEART:
                    message = string.Format(Localization.Get("Gift_ItemNameHeart") + " " + Localization.Get("Purchase_mul") + " " + a_quantity, new object[0]);
                    spriteName = "icon_heart";
                    break;
                case AccessoryData.ACCESSORY_TYPE.RB_KEY:
                    message = string.Format(Localization.Get("ConsumeItemDesc_RoadBlockKey") + " " + Localization.Get("Purchase_mul") + " " + a_quantity, new object[0]);
                    spriteName = "icon_loadblock_key";
                    break;
                case AccessoryData.ACCESSORY_TYPE.ERB_KEY:
                    message = string.Format(Localization.Get("ConsumeItemDesc_EVRoadBlockKey") + " " + Localization.Get("Purchase_mul") + " " + a_quantity, new object[0]);
                    spriteName = "icon_loadblock_key";
                    break;
                case AccessoryData.ACCESSORY_TYPE.WALL_PAPER:
                    message = string.Format(Localization.Get("ConsumeItemDesc_WallPaper") + " " + Localization.Get("Purchase_mul") + " " + a_quantity, new object[0]);
                    spriteName = "ac_icon_wallpaper_complete";
                    break;
                case AccessoryData.ACCESSORY_TYPE.WALL_PAPER_PIECE:
                    message = string.Format(Localization.Get("WallpaperPiece") + " " + Localization.Get("Purchase_mul") + " " + a_quantity, new object[0]);
                    spriteName = "icon_wallpaper";
                    break;
                case AccessoryData.ACCESSORY_TYPE.GROWUP:
                    message = string.Format(Localization.Get("ConsumeItemDesc_Growup") + " " + Localization.Get("Purchase_mul") + " " + a_quantity, new object[0]);
                    spriteName = "icon_level";
                    break;
                case AccessoryData.ACCESSORY_TYPE.GROWUP_F:
                    message = string.Format(Localization.Get("ConsumeItemDesc_Growup") + " " + Localization.Get("Purchase_mul") + " " + a_quantity, new object[0]);
                    spriteName = "icon_level";
                    break;
                case AccessoryData.ACCESSORY_TYPE.GROWUP_PIECE:
                    // Piece types show GetGotIDByNum × quantity, the same amount
                    // OnReceiveGiftPushed adds; for example, 5 per item and a quantity of 2 shows
                    // 10.
                    message = string.Format(Localization.Get("ConsumeItemDesc_GrowupPiece") + " " + Localization.Get("Purchase_mul") + " " + accData.GetGotIDByNum() * a_quantity, new object[0]);
                    spriteName = "icon_dailyEvent_stamp00";
                    break;
                case AccessoryData.ACCESSORY_TYPE.HEART_PIECE:
                    message = string.Format(Localization.Get("ConsumeItemDesc_HeartPiece") + " " + Localization.Get("Purchase_mul") + " " + accData.GetGotIDByNum() * a_quantity, new object[0]);
                    spriteName = "icon_dailyEvent_stamp01";
                    break;
                case AccessoryData.ACCESSORY_TYPE.TROPHY:
                    message = string.Format(Localization.Get("Ranking_TrophyNum") + " " + Localization.Get("Purchase_mul") + " " + a_quantity, new object[0]);
                    spriteName = "icon_ranking_trophy";
                    break;
            }

            buttonImage = "LC_button_receive";
        }
    }

    private void GiftConsumeItem(Def.CONSUME_ID a_id, int a_quantity, out string spriteName, out string buttonImage, out string message)
    {
        // Texts for CONSUME gifts whose ItemID is MESSAGE0. Each branch pluralizes the name with
        // CheckPlural for the quantity, then joins it with the Purchase_mul text and the number.
        // SUB_CURRENCY, GOODJOB, TOTAL_TROPHY and unlisted IDs leave all outputs empty.
        spriteName = string.Empty;
        buttonImage = string.Empty;
        message = string.Empty;

        int quantity = a_quantity;
        switch (a_id)
        {
		case Def.CONSUME_ID.HEART:
		case Def.CONSUME_ID.HEART_EX:
			spriteName = "icon_heart";
			buttonImage = "LC_button_receive";
			string heartName = Localization.Get("Gift_ItemNameHeart");
			StringUtils.CheckPlural(quantity, ref heartName);
			message = heartName + " " + Localization.Get("Purchase_mul") + " " + quantity; 
			break;
        case Def.CONSUME_ID.HEART_PIECE:
            spriteName = "icon_dailyEvent_stamp01";
            buttonImage = "LC_button_receive";
            string heartPieceName = Localization.Get("ConsumeItemDesc_HeartPiece");
            StringUtils.CheckPlural(quantity, ref heartPieceName);
            message = heartPieceName + " " + Localization.Get("Purchase_mul") + " " + quantity; 
            break;
        case Def.CONSUME_ID.GROWUP:
            spriteName = "icon_level";
            buttonImage = "LC_button_receive";
            string growupName = Localization.Get("ConsumeItemDesc_Growup");
            StringUtils.CheckPlural(quantity, ref growupName);
            message = growupName + " " + Localization.Get("Purchase_mul") + " " + quantity; 
            break;
        case Def.CONSUME_ID.GROWUP_PIECE:
            spriteName = "icon_dailyEvent_stamp00";
            buttonImage = "LC_button_receive";
            string growupPieceName = Localization.Get("ConsumeItemDesc_GrowupPiece");
            StringUtils.CheckPlural(quantity, ref growupPieceName);
            message = growupPieceName + " " + Localization.Get("Purchase_mul") + " " + quantity; 
            break;
        case Def.CONSUME_ID.MAIN_CURRENCY:
		case Def.CONSUME_ID.MAIN_CURRENCY_EX:
            spriteName = "icon_currency_jem";
            buttonImage = "LC_button_receive";
            string currencyName = Localization.Get("Gift_ItemNameSD");
            StringUtils.CheckPlural(quantity, ref currencyName);
            message = currencyName + " " + Localization.Get("Purchase_mul") + " " + quantity; 
            break;
        case Def.CONSUME_ID.ROADBLOCK_KEY:
            spriteName = "icon_loadblock_key";
            buttonImage = "LC_button_receive";
            string roadblockkeyName = Localization.Get("ConsumeItemDesc_RoadBlockKey");
            StringUtils.CheckPlural(quantity, ref roadblockkeyName);
            message = roadblockkeyName + " " + Localization.Get("Purchase_mul") + " " + quantity; 
            break;
        case Def.CONSUME_ID.ROADBLOCK_TICKET:
            spriteName = "icon_ticket";
            buttonImage = "LC_button_receive";
            string roadblockticketName = Localization.Get("ConsumeItemDesc_RoadBlockTicket");
            StringUtils.CheckPlural(quantity, ref roadblockticketName);
            message = roadblockticketName + " " + Localization.Get("Purchase_mul") + " " + quantity; 
            break;
		case Def.CONSUME_ID.SUB_CURRENCY:
		case Def.CONSUME_ID.SUB_CURRENCY_EX:
			break;
		case Def.CONSUME_ID.GOODJOB:
			break;
		case Def.CONSUME_ID.TROPHY:
			spriteName = "icon_ranking_trophy";
			buttonImage = "LC_button_receive";
			string trophyName = Localization.Get("Ranking_TrophyNum");
			StringUtils.CheckPlural(quantity, ref trophyName);
            message = trophyName + " " + Localization.Get("Purchase_mul") + " " + quantity; 
			break;
		case Def.CONSUME_ID.TOTAL_TROPHY:
			break;
        }
    }

    private void GiftConsumeSetItem(Def.CONSUME_ID a_id, int a_quantity, out string spriteName, out string buttonImage, out string message)
    {
        // Same table for CONSUME gifts whose ItemID is MESSAGE1, which replace the current value
        // on claim. The middle text comes from a different lookup than in GiftConsumeItem, except
        // TROPHY, which keeps Purchase_mul.
        spriteName = string.Empty;
        buttonImage = string.Empty;
        message = string.Empty;

        int quantity = a_quantity;
        switch (a_id)
        {
		case Def.CONSUME_ID.HEART:
		case Def.CONSUME_ID.HEART_EX:
			spriteName = "icon_heart";
			buttonImage = "LC_button_receive";
			string heartName = Localization.Get("Gift_ItemNameHeart");
			StringUtils.CheckPlural(quantity, ref heartName);
            message = heartName + " " + Localization.Get(string.Empty) + " " + quantity; 
			break;
        case Def.CONSUME_ID.HEART_PIECE:
            spriteName = "icon_dailyEvent_stamp01";
            buttonImage = "LC_button_receive";
            string heartPieceName = Localization.Get("ConsumeItemDesc_HeartPiece");
            StringUtils.CheckPlural(quantity, ref heartPieceName);
            message = heartPieceName + " " + Localization.Get(string.Empty) + " " + quantity; 
            break;
        case Def.CONSUME_ID.GROWUP:
            spriteName = "icon_level";
            buttonImage = "LC_button_receive";
            string growupName = Localization.Get("ConsumeItemDesc_Growup");
            StringUtils.CheckPlural(quantity, ref growupName);
            message = growupName + " " + Localization.Get(string.Empty) + " " + quantity; 
            break;
        case Def.CONSUME_ID.GROWUP_PIECE:
            spriteName = "icon_dailyEvent_stamp00";
            buttonImage = "LC_button_receive";
            string growupPieceName = Localization.Get("ConsumeItemDesc_GrowupPiece");
            StringUtils.CheckPlural(quantity, ref growupPieceName);
            message = growupPieceName + " " + Localization.Get(string.Empty) + " " + quantity; 
            break;
        case Def.CONSUME_ID.MAIN_CURRENCY:
		case Def.CONSUME_ID.MAIN_CURRENCY_EX:
            spriteName = "icon_currency_jem";
            buttonImage = "LC_button_receive";
            string currencyName = Localization.Get("Gift_ItemNameSD");
            StringUtils.CheckPlural(quantity, ref currencyName);
            message = currencyName + " " + Localization.Get(string.Empty) + " " + quantity; 
            break;
        case Def.CONSUME_ID.ROADBLOCK_KEY:
            spriteName = "icon_loadblock_key";
            buttonImage = "LC_button_receive";
            string roadblockkeyName = Localization.Get("ConsumeItemDesc_RoadBlockKey");
            StringUtils.CheckPlural(quantity, ref roadblockkeyName);
            message = roadblockkeyName + " " + Localization.Get(string.Empty) + " " + quantity; 
            break;
        case Def.CONSUME_ID.ROADBLOCK_TICKET:
            spriteName = "icon_ticket";
            buttonImage = "LC_button_receive";
            string roadblockticketName = Localization.Get("ConsumeItemDesc_RoadBlockTicket");
            StringUtils.CheckPlural(quantity, ref roadblockticketName);
            message = roadblockticketName + " " + Localization.Get(string.Empty) + " " + quantity; 
            break;
		case Def.CONSUME_ID.SUB_CURRENCY:
		case Def.CONSUME_ID.SUB_CURRENCY_EX:
			break;
		case Def.CONSUME_ID.GOODJOB:
			break;
		case Def.CONSUME_ID.TROPHY:
			spriteName = "icon_ranking_trophy";
			buttonImage = "LC_button_receive";
			string trophyName = Localization.Get("Ranking_TrophyNum");
			StringUtils.CheckPlural(quantity, ref trophyName);
            message = trophyName + " " + Localization.Get("Purchase_mul") + " " + quantity; 
			break;
		case Def.CONSUME_ID.TOTAL_TROPHY:
			break;
        }
    }

    // スタンプ獲得ダイアログが閉じたとき
    public void OnGetStampDialogClosed(GetStampDialog.SELECT_ITEM a_selectItem)
    {
        // Destroys the stamp dialog. Choosing GROWUP opens the partner select for GROWUP_PIECE;
        // any other choice ends the chain.
        if (mGetStampDialog != null)
        {
            Destroy(mGetStampDialog.gameObject);
        }

        // パートナー選択へ
        if (a_selectItem == GetStampDialog.SELECT_ITEM.GROWUP)
        {
            mGrowupDialog = Util.CreateGameObject("GrowupPartnerDialog", this.gameObject).AddComponent<GrowupPartnerSelectDialog>();
            mGrowupDialog.Init(null, true,AccessoryData.ACCESSORY_TYPE.GROWUP_PIECE);
            mGrowupDialog.SetClosedCallback(OnGrowupSelectDialogClosed);
        }
    }

    // パートナー選択ダイアログが閉じたとき
    public void OnGrowupSelectDialogClosed(GrowupPartnerSelectDialog.SELECT_ITEM a_selectItem)
    {
        // The selection, close-button flag, data and type are read before the dialog is destroyed.
        // PARTNERSELECT opens the confirm dialog; CANCEL from the close button reopens the stamp
        // dialog only while growup pieces remain.
        int partnerno = mGrowupDialog.SelectedPartnerNo;
        bool isclosebutton = mGrowupDialog.IsCloseButton;
        mGrowupDialog.Init(false);
        AccessoryData accdata = mGrowupDialog.Data;
        AccessoryData.ACCESSORY_TYPE acctype = mGrowupDialog.AccessoryType;
        Destroy(mGrowupDialog.gameObject);
        mGrowupDialog = null;

        if (a_selectItem == GrowupPartnerSelectDialog.SELECT_ITEM.PARTNERSELECT)
        {
            mGrowupPartnerConfirmDialog = Util.CreateGameObject("GrowupPartnerConfirmDialog", this.gameObject).AddComponent<GrowupPartnerConfirmDialog>();
            mGrowupPartnerConfirmDialog.Init(accdata, partnerno, isclosebutton, acctype);
            mGrowupPartnerConfirmDialog.SetClosedCallback(OnGrowupPartnerConfirmDialogClosed);
        }
        else if (a_selectItem == GrowupPartnerSelectDialog.SELECT_ITEM.CANCEL && isclosebutton == true)
        {
            // もう一度スタンプ画面へ
            if (mGame.mPlayer.GrowUpPiece > 0)
            {
                mGetStampDialog = Util.CreateGameObject("GetStampDialog", this.gameObject).AddComponent<GetStampDialog>();
                mGetStampDialog.Init(null, 0, false, true, true, 0);
                mGetStampDialog.SetClosedCallback(OnGetStampDialogClosed);
            }
        }
    }

    // パートナー確認ダイアログが閉じたとき
    public void OnGrowupPartnerConfirmDialogClosed(GrowupPartnerConfirmDialog.SELECT_ITEM a_selectItem)
    {
        // Values are captured before destruction. YES opens the result dialog; CANCEL reopens the
        // stamp dialog when replay is set and pieces remain; BACK returns to partner select with
        // the same data and type.
        int partnerno = mGrowupPartnerConfirmDialog.SelectedPartnerNo;
        bool isreplaystamp = mGrowupPartnerConfirmDialog.IsReplayStamp;
        mGrowupPartnerConfirmDialog.Init(false);
        AccessoryData accdata = mGrowupPartnerConfirmDialog.Data;
        AccessoryData.ACCESSORY_TYPE acctype = mGrowupPartnerConfirmDialog.AccessoryType;
        Destroy(mGrowupPartnerConfirmDialog.gameObject);
        mGrowupPartnerConfirmDialog = null;

        if (a_selectItem == GrowupPartnerConfirmDialog.SELECT_ITEM.YES)
        {
            mGrowupResultDialog = Util.CreateGameObject("GrowupResultDialog", this.gameObject).AddComponent<GrowupResultDialog>();
            mGrowupResultDialog.Init(accdata, partnerno, true, acctype, isreplaystamp);
            mGrowupResultDialog.SetClosedCallback(OnGrowupResultDialogClosed);
        }
        else if (a_selectItem == GrowupPartnerConfirmDialog.SELECT_ITEM.CANCEL)
        {
            // もう一度スタンプ画面へ
            if (isreplaystamp == true)
            {
                if (mGame.mPlayer.GrowUpPiece > 0)
                {
                    mGetStampDialog = Util.CreateGameObject("GetStampDialog", this.gameObject).AddComponent<GetStampDialog>();
                    mGetStampDialog.Init(null, 0, false, true, true, 0);
                    mGetStampDialog.SetClosedCallback(OnGetStampDialogClosed);
                }
            }
        }
        else if (a_selectItem == GrowupPartnerConfirmDialog.SELECT_ITEM.BACK)
        {
            mGrowupDialog = Util.CreateGameObject("GrowupPartnerDialog", this.gameObject).AddComponent<GrowupPartnerSelectDialog>();
            mGrowupDialog.Init(accdata, isreplaystamp, acctype);
            mGrowupDialog.SetClosedCallback(OnGrowupSelectDialogClosed);
        }
    }

    // 育成結果ダイアログが閉じたとき
    public void OnGrowupResultDialogClosed(GrowupResultDialog.SELECT_ITEM a_selectItem)
    {
        // With replay set and pieces left, a fresh stamp dialog opens, so the growup loop
        // continues until pieces run out; the result dialog is destroyed and the field cleared
        // either way.
        AccessoryData accData = mGrowupResultDialog.Data;

        // もう一度スタンプ画面へ
        if (mGrowupResultDialog != null)
        {
            bool isreplaystamp = mGrowupResultDialog.IsReplayStamp;
            if (isreplaystamp == true && mGame.mPlayer.GrowUpPiece > 0)
            {
                mGrowupResultDialog.Init(false);
                mGetStampDialog = Util.CreateGameObject("GetStampDialog", this.gameObject).AddComponent<GetStampDialog>();
                mGetStampDialog.Init(null, 0, false, true, true, 0);
                mGetStampDialog.SetClosedCallback(OnGetStampDialogClosed);
            }
        }

        if (mGrowupResultDialog != null)
        {
            Destroy(mGrowupResultDialog.gameObject);
        }
        mGrowupResultDialog = null;

    }

    public int GiftItemSort(GiftListItem a, GiftListItem b)
    {
        // Newest first: CreateTime is converted to Unix seconds as an int, so times 200 and 100
        // put the 200 row first. Equal times order by larger FromID first, and 0 is returned only
        // when both time and FromID match.
        int aTime = (int)DateTimeUtil.LocalDateTimeToUnixTimeStamp(a.gift.Data.CreateTime);
        int bTime = (int)DateTimeUtil.LocalDateTimeToUnixTimeStamp(b.gift.Data.CreateTime);
        // 新しい順
        if (bTime > aTime)
        {
            return 1;
        }
        else if (aTime > bTime)
        {
            return -1;
        }
        else
        {
            if (b.gift.Data.FromID > a.gift.Data.FromID)
            {
                return 1;
            }
            else if (a.gift.Data.FromID > b.gift.Data.FromID)
            {
                return -1;
            }
        }
        return 0;
    }
}
