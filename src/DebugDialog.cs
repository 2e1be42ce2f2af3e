/*
 * Runs an in-game debug menu of fourteen pages, each a column of DebugDialogParam rows that read
 * and change live game, player, server and device settings. BuildDialog makes one numbered button
 * per PAGE value and opens CHEAT. SetPage runs the old page's leave handler, destroys its root,
 * resets mState to INIT and runs the new page's enter handler, which builds rows under
 * mCurrentPageObject. Each frame Update runs the INIT step once, then MAIN calls the page's update
 * handler, which finds its rows again by object name. Closing applies the stage-clear cheat, then
 * OnCloseFinished reports the choice, leaves the page and destroys the dialog.
 */
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System;
using UnityEngine;

/// <summary>
/// Members used here but not declared, such as mGame, mBaseState, mBaseDepth, GetBusy, Close and
/// ParentGameObject, come from DialogBase or its bases. Two state machines run side by side:
/// mBaseState from the base, often set to WAIT while a sub-dialog is open, and mState declared
/// here.
/// </summary>
public class DebugDialog : DialogBase
{
	/// <summary>
	/// Signature of the callback stored by SetClosedCallback; OnCloseFinished calls it with
	/// mSelectItem.
	/// </summary>
	public delegate void OnDialogClosed(SELECT_ITEM i);

	/// <summary>
	/// Only CANCEL is assigned in this class, and the back key also ends as CANCEL because
	/// OnBackKeyPress goes through OnCancelPushed; otherwise mSelectItem keeps its default, OK.
	/// </summary>
	public enum SELECT_ITEM
	{
		OK,
		CANCEL,
		PUSH_BACKKEY
	}

	/// <summary>
	/// States of mState. INIT recolors the page buttons, MAIN runs the open page, QUIT waits for
	/// server saving to end and then quits, WAIT idles while a result dialog is shown, and
	/// NETWORK_00_1 and NETWORK_00_2 are the two steps of the add-gem request.
	/// </summary>
	public enum STATE
	{
		INIT,
		MAIN,
		QUIT,
		WAIT,
		NETWORK_00_1,
		NETWORK_00_2
	}

	/// <summary>
	/// The enum value is both the page button number and the key of every CallPage switch, and
	/// BuildDialog puts values 10 and up on a second row. A new member gets a button at once, but
	/// shows nothing until each switch has a case for it.
	/// </summary>
	private enum PAGE
	{
		CHEAT,
		MOVABLE_PARAM,
		GIFT,
		SERVER,
		ACHIEVEMENTS,
		PUZZLE,
		PUZZLE_B,
		PARTNER,
		MAP,
		SERVER_IAP,
		SNS,
		DIAG,
		SHOP,
		STORY
	}

	/// <summary>
	/// Dialog-local state machine, separate from mBaseState; Update switches on it, OnGUI draws
	/// only while it is MAIN, and SetPage sets it back to INIT on every page switch.
	/// </summary>
	protected StatusManager<STATE> mState = new StatusManager<STATE>(STATE.INIT);

	/// <summary>
	/// Set once a GameDebugTerminal has started; while true, OnUpdate_Achievements polls and
	/// updates that terminal every frame.
	/// </summary>
	private bool mTerminalStart = false;
	
	private GameDebugTerminal mGameDebugTerminal;

	/// <summary>
	/// Result dialog of the debug terminal; OnConfirmDialogClosed destroys its object and clears
	/// this field.
	/// </summary>
	private ConfirmDialog mConfirmDialog;

	/// <summary>
	/// Yes/no dialog of the CHEAT page. While it is not null no CHEAT button opens another one, and
	/// each of its close handlers sets it back to null.
	/// </summary>
	private ConfirmDialog mCheatConfirmDialog;

	/// <summary>
	/// Zero-based start value of the ClearLevel slider, kept so OnPageMapClosed can tell whether
	/// the slider was moved.
	/// </summary>
	private int mFirstStage;

	private static bool on_gift_processing;

	/// <summary>
	/// Follows the ClearSub toggle and is passed to the stage-clear cheat; starts true, and being
	/// an instance field it starts true again for each new dialog.
	/// </summary>
	private bool mCheatClearIncludeSub = true;

	/// <summary>
	/// Holds the last row built by OnEnter_Gift; each new row overwrites it.
	/// </summary>
	private DebugDialogParam mCategoryParam;

	private Def.ITEM_CATEGORY mGiftSequence = Def.ITEM_CATEGORY.CONSUME;

	private int mGiftKind;

	private int mGiftItemID;

	private int mGiftQuantity;

	private GameObject mGiftRoot;

	private float mRootY;

	private string mGiftResultTitle = string.Empty;

	private string mGiftResultMessage = string.Empty;

	/// <summary>
	/// Shared OK-only dialog for the GIFT, MAP and add-gem results. SendFinishDialogClosed clears
	/// it and returns mState to MAIN, while the MAP page's inline close handlers only return mState
	/// to MAIN.
	/// </summary>
	private ConfirmDialog mSendFinishDialog;

	/// <summary>
	/// Title and message set by Server_OnAddGem and shown by the NETWORK_00_2 step of Update.
	/// </summary>
	private string mAddGemTitle = string.Empty;

	private string mAddGemMessage = string.Empty;

	/// <summary>
	/// Set once the add-gem request has ended, by an early refusal or by the server reply; with
	/// mAddGemSuccess still false, the NETWORK_00_1 step shows the NO SEND dialog.
	/// </summary>
	private bool mAddGemCheckDone;

	private bool mAddGemSuccess;

	/// <summary>
	/// Companion currently chosen on the PARTNER page.
	/// </summary>
	private CompanionData mData;

	/// <summary>
	/// Event id last chosen on the SeasonEvent slider, -1 when none; SeasonEventReset acts only
	/// while it is set and puts it back to -1 afterwards.
	/// </summary>
	private int mTempEventID = -1;

	private bool mPrevUnlock;

	/// <summary>
	/// Position of the companion shown last, compared with the slider each frame to spot a new
	/// choice.
	/// </summary>
	private int mPrevIndex = -1;

	/// <summary>
	/// Level last written for the current companion; a write happens only when the slider differs
	/// from it.
	/// </summary>
	private int mPrevLevel = -1;

	/// <summary>
	/// Keys of Res.ResSsAnimationDict in enumeration order, so the SelectEffect slider value is a
	/// position in this list.
	/// </summary>
	private List<string> mEffectKeys = new List<string>();

	private int mMotionIndex;

	private string[] MotionNameTbl = new string[7] { "motions/wait00.mtn", "motions/wait01.mtn", "motions/hit00.mtn", "motions/hit01.mtn", "motions/hit02.mtn", "motions/win00.mtn", "motions/lose00.mtn" };

	/// <summary>
	/// Static guard so only one post, invite or screenshot action runs at a time; set when one
	/// starts and cleared by its close or error handler and on entering or leaving the SNS page.
	/// </summary>
	private static bool mSNS_Busy = false;

	private ConfirmDialog mSNS_ConfirmDialog;

	private PostDialog mSNS_PostDialog;

	private InviteDialog mSNS_InviteDialog;

	private ScreenShotDialog mSNS_ScreenShotDialog;

	/// <summary>
	/// Static counter that outlives the dialog; each SET CLIPBOARD press raises it and puts it into
	/// the copied text, and the row opens at its last value when the page is rebuilt.
	/// </summary>
	private static int mSNS_ClipboardCount = 0;

	private ConfirmDialog mServerIAP_ConfirmDialog;

	/// <summary>
	/// True while a server call from the SERVER_IAP page is pending; RUN and WALLPAPER are not
	/// checked while it is set, and ServerIAP_OnResult or ServerIAP_OnGetWallPaper clears it.
	/// </summary>
	private static bool ServerIAP_Busy = false;

	/// <summary>
	/// Labels for the COMMANDS slider. The slider value is the index, the number before each ')'
	/// matches a case in OnUpdate_ServerIAP, and entry 0 falls to the default case and sends
	/// nothing.
	/// </summary>
	private static string[] _ServerIAP_COMMANDS = new string[9] { "---", "1)MC_Charge", "2)MC_Spend", "3)MC_Check", "4)SC_Check", "5)SC_Charge", "6)Birthday_Set", "7)Birthday_Get", "8)Charge_Check" };

	/// <summary>
	/// Toggled by the LOG row; OnGUI_ServerIAP draws the captured log only while it is true, and
	/// entering the page turns it off.
	/// </summary>
	private static bool ServerIAP_LogEnabled = false;

	/// <summary>
	/// One captured Unity log message; only the text is drawn, the type is stored but not shown.
	/// </summary>
	private struct ServerIAP_Log
	{
		public LogType type;

		public string log;
	}

	/// <summary>
	/// Static, so messages gathered while the page was open are still there when it is opened
	/// again; ServerIAP_HandleLog keeps its length bounded.
	/// </summary>
	private static Queue<ServerIAP_Log> ServerIAP_LogQueue = new Queue<ServerIAP_Log>();

	/// <summary>
	/// Full screen size as measured when the SERVER_IAP page was entered.
	/// </summary>
	private static Rect ServerIAP_DrawRect;

	/// <summary>
	/// Style of the log box, built in OnEnter_ServerIAP with a translucent background.
	/// </summary>
	private static GUIStyle ServerIAP_Style;

	/// <summary>
	/// Purchase test dialog opened by the MC row; while it is open mBaseState stays WAIT.
	/// </summary>
	private Debug_ServerIAP_PurchaseDialog mServerIAP_PurchaseDialog;

	/// <summary>
	/// Set by the ShopAdd_ItemData button; the next run of OnUpdate_ShopItem builds and adds the
	/// timed shop entry and clears it again.
	/// </summary>
	private bool mRecord;

	private bool mDelete;

	/// <summary>
	/// Set by the StageSkipAdd button; the next run of OnUpdate_ShopItem stores the stage skip
	/// index and clears it.
	/// </summary>
	private bool mRecordStageSkipID;

	private int mStageskipID;

	/// <summary>
	/// Story chosen on the STORY page; kept across page switches within one dialog.
	/// </summary>
	private int mSelectedStoryID;

	/// <summary>
	/// Labels for the chosen story's title and lock state, reached through these fields rather than
	/// by name.
	/// </summary>
	private UILabel mDemoName;

	private UILabel mDemoUnlocked;

	private SELECT_ITEM mSelectItem;

	/// <summary>
	/// Index of the open page as an int, cast to PAGE for the dispatch switches.
	/// </summary>
	private int mCurrentPage;

	/// <summary>
	/// Root object of the open page; every row is its child, so destroying it in SetPage removes
	/// the whole page.
	/// </summary>
	private GameObject mCurrentPageObject;

	/// <summary>
	/// Set by SetGameState; the MAP page checks whether it is a GameStateEventStar before building
	/// the star rows.
	/// </summary>
	private GameState mGameState;

	/// <summary>
	/// Static, so once found the button reference is shared by every DebugDialog and outlives this
	/// one.
	/// </summary>
	private static GameObject mDebugButton;

	/// <summary>
	/// Callback stored by SetClosedCallback and called in OnCloseFinished.
	/// </summary>
	private OnDialogClosed mCallback;

	/// <summary>
	/// Builds the ACHIEVEMENTS page: three button rows from y 230 down in 70-unit steps, at 230,
	/// 160 and 90. The object names given here are the keys OnUpdate_Achievements passes to
	/// GameObject.Find, so both places must use the same names.
	/// </summary>
	private void OnEnter_Achievements(DebugDialog self)
	{
		float y = 230f;
		float rowHeight = 70f;
		DebugDialogParam debugDialogParam = Util.CreateGameObject("ClearAchievements", mCurrentPageObject).AddComponent<DebugDialogParam>();
		debugDialogParam.Init(Localization.Get("Debug_ClearAchievements"), 0f);
		debugDialogParam.transform.localPosition = new Vector3(0f, y, 0f);
		y -= rowHeight;
		debugDialogParam = Util.CreateGameObject("CheatTempOFF", mCurrentPageObject).AddComponent<DebugDialogParam>();
		debugDialogParam.Init(Localization.Get("Debug_CheatTempOFF"), 0f);
		debugDialogParam.transform.localPosition = new Vector3(0f, y, 0f);
		y -= rowHeight;
		debugDialogParam = Util.CreateGameObject("DebugTerminal", mCurrentPageObject).AddComponent<DebugDialogParam>();
		debugDialogParam.Init(Localization.Get("Debug_Terminal"), 0f);
		debugDialogParam.transform.localPosition = new Vector3(0f, y, 0f);
		y -= rowHeight;
	}

	/// <summary>
	/// Returns mBaseState to MAIN when the page is left; SetPage calls this before destroying the
	/// page object.
	/// </summary>
	private void OnLeave_Achievements(DebugDialog self)
	{
		mBaseState.Change(BASE_STATE.MAIN);
	}

	/// <summary>
	/// Runs each frame while mState is MAIN and this page is open. Every row is fetched by name;
	/// GameObject.Find returns null for a name with no active object, and GetComponent on that null
	/// throws, so each name must match one made in OnEnter_Achievements.
	/// </summary>
	private void OnUpdate_Achievements(DebugDialog self)
	{
		DebugDialogParam debugDialogParam = GameObject.Find("ClearAchievements").GetComponent<DebugDialogParam>();
		if (debugDialogParam.CheckPushed())
		{
			// Looks up the handler registered under SNS.GooglePlayGameServices and clears its
			// data; the callback only writes the response to the log, so nothing on screen reports
			// the outcome.
			BIJSNS bIJSNS = SocialManager.Instance[SNS.GooglePlayGameServices];
			bIJSNS.ClearData(delegate(BIJSNS.Response res, object userdata)
			{
				JALTAROLog.I("Achivements All Reset : " + res);
			}, null);
		}
		debugDialogParam = GameObject.Find("CheatTempOFF").GetComponent<DebugDialogParam>();
		if (debugDialogParam.CheckPushed())
		{
			// Shows or hides the "DebugButton" object. It is kept once found (Find sees only
			// active objects), so a hidden one can be shown again. Nothing happens without one.
			GameObject gameObject = mDebugButton = (mDebugButton != null) ? mDebugButton : GameObject.Find("DebugButton");
			if (gameObject != null)
			{
				bool active = NGUITools.GetActive(gameObject);
				NGUITools.SetActive(gameObject, !active);
			}
		}

		debugDialogParam = GameObject.Find("DebugTerminal").GetComponent<DebugDialogParam>();
		if (debugDialogParam.CheckPushed())
		{
			// Each press makes a new GameDebugTerminal and drops any earlier one; polling below
			// starts only if Start returns true, so a failed start leaves mTerminalStart as it
			// was.
			mGameDebugTerminal = new GameDebugTerminal();
			if (mGameDebugTerminal.Start())
			{
				mTerminalStart = true;
			}
		}
		// While a terminal runs it is checked every frame. On the frame it reports IsFinished,
		// polling stops and a result dialog is built from SuccessFlg; Update is still called once
		// more on that frame.
		if (mTerminalStart)
		{
			if (mGameDebugTerminal.IsFinished())
			{
				mTerminalStart = false;
				// The result dialog hangs off the whole dialog, not the page object, so a page
				// switch does not destroy it; the two branches differ only in the Debug_True or
				// Debug_False message.
				if (mGameDebugTerminal.SuccessFlg())
				{
					mConfirmDialog = Util.CreateGameObject("ConfirmDialog", base.gameObject).AddComponent<ConfirmDialog>();
					mConfirmDialog.Init(Localization.Get("Debug_Terminal"), Localization.Get("Debug_True"), ConfirmDialog.CONFIRM_DIALOG_STYLE.OK_ONLY);
					mConfirmDialog.SetClosedCallback(OnConfirmDialogClosed);
				}
				else
				{
					mConfirmDialog = Util.CreateGameObject("ConfirmDialog", base.gameObject).AddComponent<ConfirmDialog>();
					mConfirmDialog.Init(Localization.Get("Debug_Terminal"), Localization.Get("Debug_False"), ConfirmDialog.CONFIRM_DIALOG_STYLE.OK_ONLY);
					mConfirmDialog.SetClosedCallback(OnConfirmDialogClosed);
				}
			}
			mGameDebugTerminal.Update();
		}
	}

	/// <summary>
	/// Close handler of the terminal result dialog: destroys its object and clears the field so a
	/// later result can make a fresh one.
	/// </summary>
	private void OnConfirmDialogClosed(ConfirmDialog.SELECT_ITEM i)
	{
		if (mConfirmDialog != null)
		{
			UnityEngine.Object.Destroy(mConfirmDialog.gameObject);
			mConfirmDialog = null;
		}
	}

	/// <summary>
	/// Builds the CHEAT page. It first derives clearLevelMax, the top of the ClearLevel slider, and
	/// the playable stage used as its start, from the event course in event mode, else from the
	/// first main map, else from a fixed cap.
	/// </summary>
	private void OnEnter_Cheat(DebugDialog self)
	{
		float y = 230f;
		float rowHeight = 70f;
		int playableStage;
		int clearLevelMax = 0;
		int playableSub;
		// Event mode: both values come from the current event's course. PlayableMaxLevel is a
		// combined stage number; SplitStageNo separates it into stage and sub parts, and only the
		// stage part is used.
		if (mGame.mEventMode)
		{
			SMMapPageData currentEventPageData = GameMain.GetCurrentEventPageData();
			PlayerEventData eventData;
			mGame.mPlayer.Data.GetMapData(mGame.mPlayer.Data.CurrentSeries, mGame.mPlayer.Data.CurrentEventID, out eventData);
			int availableMaxLevel = currentEventPageData.GetMap(eventData.CourseID).AvailableMaxLevel;
			// The slider is zero-based, so its cap is one below the map's limit; e.g.
			// AvailableMaxLevel 60 gives clearLevelMax 59.
			clearLevelMax = availableMaxLevel - 1;
			Def.SplitStageNo(eventData.CourseData[eventData.CourseID].PlayableMaxLevel, out playableStage, out playableSub);
		}
		else
		{
			SMMapPageData currentMapPageData = GameMain.GetCurrentMapPageData();
			if (currentMapPageData != null)
			{
				int availableMaxLevel = currentMapPageData.GetMap(0).AvailableMaxLevel;
				int profileMaxStage;
				int profileMaxSub;
				Def.SplitStageNo(mGame.mGameProfile.MaxLevel, out profileMaxStage, out profileMaxSub);
				// The profile's max stage can raise the cap: with a map limit of 80 and a profile
				// max stage of 120, clearLevelMax becomes 119; a lower profile value changes
				// nothing.
				if (availableMaxLevel < profileMaxStage)
				{
					availableMaxLevel = profileMaxStage;
				}
				clearLevelMax = availableMaxLevel - 1;
				Def.SplitStageNo(mGame.mPlayer.PlayableMaxLevel, out playableStage, out playableSub);
			}
			else
			{
				// With no main map page data the cap is fixed at 89, while the start still comes
				// from the player's playable max level.
				clearLevelMax = 89;
				Def.SplitStageNo(mGame.mPlayer.PlayableMaxLevel, out playableStage, out playableSub);
			}
		}
		// Start value of the ClearLevel slider, one below the playable stage; e.g. playable stage
		// 15 gives 14. OnPageMapClosed compares the final slider value with this to decide whether
		// to clear stages.
		mFirstStage = playableStage - 1;
		DebugDialogParam debugDialogParam = Util.CreateGameObject("ClearLevel", mCurrentPageObject).AddComponent<DebugDialogParam>();
		debugDialogParam.Init(Localization.Get("Debug_ClearLevel"), mFirstStage, 1f, 1f, clearLevelMax, 10f);
		debugDialogParam.transform.localPosition = new Vector3(0f, y, 0f);
		y -= rowHeight;
		debugDialogParam = Util.CreateGameObject("ClearSub", mCurrentPageObject).AddComponent<DebugDialogParam>();
		// The ClearSub toggle opens at the value last chosen in this dialog.
		debugDialogParam.Init(Localization.Get("Debug_ClearSub"), mCheatClearIncludeSub);
		debugDialogParam.transform.localPosition = new Vector3(0f, y, 0f);
		y -= rowHeight;
		debugDialogParam = Util.CreateGameObject("DebugLife", mCurrentPageObject).AddComponent<DebugDialogParam>();
		// The life slider opens at the current HEART count with a top of Constants.MAX_LIFE;
		// OnUpdate_Cheat writes it back every frame.
		debugDialogParam.Init(Localization.Get("Debug_Life"), mGame.mPlayer.GetItemCount(Def.ITEM_CATEGORY.CONSUME, (int)Def.CONSUME_ID.HEART), 1f, 0f, Constants.MAX_LIFE);
		debugDialogParam.transform.localPosition = new Vector3(0f, y, 0f);
		y -= rowHeight;
		// A further quarter row, 17.5 units, separates the sliders from the four action buttons
		// below.
		y -= rowHeight / 4f;
		debugDialogParam = Util.CreateGameObject("ClearData", mCurrentPageObject).AddComponent<DebugDialogParam>();
		debugDialogParam.Init(Localization.Get("Debug_ClearData"), 0f);
		debugDialogParam.transform.localPosition = new Vector3(0f, y, 0f);
		y -= rowHeight;
		debugDialogParam = Util.CreateGameObject("ClearCompleteData", mCurrentPageObject).AddComponent<DebugDialogParam>();
		debugDialogParam.Init(Localization.Get("Debug_ClearCompleteData"), 0f);
		debugDialogParam.transform.localPosition = new Vector3(0f, y, 0f);
		y -= rowHeight;
		debugDialogParam = Util.CreateGameObject("MoveToTitle", mCurrentPageObject).AddComponent<DebugDialogParam>();
		debugDialogParam.Init(Localization.Get("Debug_ToTitle"), 0f);
		debugDialogParam.transform.localPosition = new Vector3(0f, y, 0f);
		y -= rowHeight;
		debugDialogParam = Util.CreateGameObject("MoveToDebug", mCurrentPageObject).AddComponent<DebugDialogParam>();
		debugDialogParam.Init(Localization.Get("Debug_ToDebug"), 0f);
		debugDialogParam.transform.localPosition = new Vector3(0f, y, 0f);
		y -= rowHeight;
	}

	/// <summary>
	/// Asks an open cheat confirmation to close before the page object is destroyed, then returns
	/// mBaseState to MAIN.
	/// </summary>
	private void OnLeave_Cheat(DebugDialog self)
	{
		if (mCheatConfirmDialog != null)
		{
			mCheatConfirmDialog.Close();
		}
		mBaseState.Change(BASE_STATE.MAIN);
	}

	/// <summary>
	/// Runs each frame in MAIN. The ClearSub toggle and the life slider feed game values; each of
	/// the four action buttons opens a yes/no ConfirmDialog under the page, sets its close handler
	/// and moves mBaseState to WAIT until that handler puts it back.
	/// </summary>
	private void OnUpdate_Cheat(DebugDialog self)
	{
		DebugDialogParam component = GameObject.Find("ClearSub").GetComponent<DebugDialogParam>();
		// Only a changed toggle is handled; DoProcess runs before mToggle is copied, and the copy
		// is what OnPageMapClosed later passes to the stage-clear cheat.
		if (component != null && component.IsChanged)
		{
			component.DoProcess();
			mCheatClearIncludeSub = component.mToggle;
		}
		component = GameObject.Find("DebugLife").GetComponent<DebugDialogParam>();
		// Written every frame, changed or not, so the HEART count is held at the slider value for
		// as long as this page is open; the cast drops any fraction.
		mGame.mPlayer.SetItemCount(Def.ITEM_CATEGORY.CONSUME, (int)Def.CONSUME_ID.HEART, (int)component.mParamValue);
		component = GameObject.Find("ClearData").GetComponent<DebugDialogParam>();
		// The null check keeps a press from opening a second confirmation while one is shown; the
		// same check guards each button below, so only one of them can be pending at a time.
		if (component.CheckPushed() && mCheatConfirmDialog == null)
		{
			mCheatConfirmDialog = Util.CreateGameObject("ConfirmDialog", mCurrentPageObject).AddComponent<ConfirmDialog>();
			mCheatConfirmDialog.Init(Localization.Get("Debug_ClearData_Title"), Localization.Get("Debug_ClearData_Desc"), ConfirmDialog.CONFIRM_DIALOG_STYLE.YES_NO);
			mCheatConfirmDialog.SetClosedCallback(OnCheatClearDataConfirmDialogClosed);
			mCheatConfirmDialog.SetBaseDepth(70);
			mBaseState.Change(BASE_STATE.WAIT);
		}
		component = GameObject.Find("ClearCompleteData").GetComponent<DebugDialogParam>();
		if (component.CheckPushed() && mCheatConfirmDialog == null)
		{
			mCheatConfirmDialog = Util.CreateGameObject("ConfirmDialog", mCurrentPageObject).AddComponent<ConfirmDialog>();
			mCheatConfirmDialog.Init(Localization.Get("Debug_ClearCompleteData_Title"), Localization.Get("Debug_ClearCompleteData_Desc"), ConfirmDialog.CONFIRM_DIALOG_STYLE.YES_NO);
			mCheatConfirmDialog.SetClosedCallback(OnCheatClearCompleteDataConfirmDialogClosed);
			mCheatConfirmDialog.SetBaseDepth(70);
			mBaseState.Change(BASE_STATE.WAIT);
		}
		component = GameObject.Find("MoveToTitle").GetComponent<DebugDialogParam>();
		if (component.CheckPushed() && mCheatConfirmDialog == null)
		{
			mCheatConfirmDialog = Util.CreateGameObject("ConfirmDialog", mCurrentPageObject).AddComponent<ConfirmDialog>();
			mCheatConfirmDialog.Init(Localization.Get("Debug_MoveToTitle_Title"), Localization.Get("Debug_MoveToTitle_Title_Desc"), ConfirmDialog.CONFIRM_DIALOG_STYLE.YES_NO);
			mCheatConfirmDialog.SetClosedCallback(OnMoveToTitleConfirmDialogClosed);
			mCheatConfirmDialog.SetBaseDepth(70);
			mBaseState.Change(BASE_STATE.WAIT);
		}
		component = GameObject.Find("MoveToDebug").GetComponent<DebugDialogParam>();
		if (component.CheckPushed() && mCheatConfirmDialog == null)
		{
			mCheatConfirmDialog = Util.CreateGameObject("ConfirmDialog", mCurrentPageObject).AddComponent<ConfirmDialog>();
			mCheatConfirmDialog.Init(Localization.Get("Debug_MoveToDebug_Title"), Localization.Get("Debug_MoveToDebug_Title_Desc"), ConfirmDialog.CONFIRM_DIALOG_STYLE.YES_NO);
			mCheatConfirmDialog.SetClosedCallback(OnMoveToDebugConfirmDialogClosed);
			mCheatConfirmDialog.SetBaseDepth(70);
			mBaseState.Change(BASE_STATE.WAIT);
		}
	}

	public void OnCheatClearLevelErrorDialogClosed(ConfirmDialog.SELECT_ITEM item)
	{
		mCheatConfirmDialog = null;
		mBaseState.Change(BASE_STATE.MAIN);
	}

	/// <summary>
	/// YES resets player data with ResetPlayerData(false) and moves mState to QUIT, where each
	/// Update waits until server saving ends and then quits the application. Both answers clear the
	/// reference and return mBaseState to MAIN.
	/// </summary>
	public void OnCheatClearDataConfirmDialogClosed(ConfirmDialog.SELECT_ITEM item)
	{
		if (item == ConfirmDialog.SELECT_ITEM.YES)
		{
			mGame.ResetPlayerData(false);
			mState.Change(STATE.QUIT);
		}
		mCheatConfirmDialog = null;
		mBaseState.Change(BASE_STATE.MAIN);
	}

	public void OnCheatClearCompleteDataConfirmDialogClosed(ConfirmDialog.SELECT_ITEM item)
	{
		// YES performs the full reset but keeps the account id: the UUID is read before
		// ResetPlayerData(true), set back afterwards and saved, then Server.RemoveFriend(-1) runs
		// and mState heads to QUIT. Both answers clear the reference and return mBaseState to
		// MAIN.
		if (item == ConfirmDialog.SELECT_ITEM.YES)
		{
			int uuid = mGame.mPlayer.UUID;
			mGame.ResetPlayerData(true);
			mGame.mPlayer.SetUUID(uuid);
			mGame.Save(true, true);
			Server.RemoveFriend(-1);
			mState.Change(STATE.QUIT);
		}
		mCheatConfirmDialog = null;
		mBaseState.Change(BASE_STATE.MAIN);
	}

	/// <summary>
	/// YES asks the component on the GameStateManager object for the TITLE game state; this handler
	/// does not close the dialog. Both answers clear the reference and return mBaseState to MAIN.
	/// </summary>
	public void OnMoveToTitleConfirmDialogClosed(ConfirmDialog.SELECT_ITEM item)
	{
		if (item == ConfirmDialog.SELECT_ITEM.YES)
		{
			GameStateManager gameStateManager = GameObject.Find("GameStateManager").GetComponent<GameStateManager>();
			if (gameStateManager != null)
			{
				gameStateManager.SetNextGameState(GameStateManager.GAME_STATE.TITLE, false);
			}
		}
		mCheatConfirmDialog = null;
		mBaseState.Change(BASE_STATE.MAIN);
	}

	/// <summary>
	/// Same as the title handler, but requests the DEBUG game state.
	/// </summary>
	public void OnMoveToDebugConfirmDialogClosed(ConfirmDialog.SELECT_ITEM item)
	{
		if (item == ConfirmDialog.SELECT_ITEM.YES)
		{
			GameStateManager gameStateManager = GameObject.Find("GameStateManager").GetComponent<GameStateManager>();
			if (gameStateManager != null)
			{
				gameStateManager.SetNextGameState(GameStateManager.GAME_STATE.DEBUG, false);
			}
		}
		mCheatConfirmDialog = null;
		mBaseState.Change(BASE_STATE.MAIN);
	}

	/// <summary>
	/// Builds the DIAG page; row names are the keys for OnUpdate_Diagnostic. FreeDiskSize starts
	/// with the label --- until pressed, and three row steps, 210 units, separate it from the two
	/// crash buttons.
	/// </summary>
	private void OnEnter_Diagnostic(DebugDialog self)
	{
		float y = 230f;
		float rowHeight = 70f;
		DebugDialogParam debugDialogParam = Util.CreateGameObject("Diagnostic_BitMode", mCurrentPageObject).AddComponent<DebugDialogParam>();
		// The BitMode row opens showing DiagnosticBitMode: 64, 32 or -1.
		debugDialogParam.Init(Localization.Get("Debug_Diagnostic_BitMode"), DiagnosticBitMode);
		debugDialogParam.transform.localPosition = new Vector3(0f, y, 0f);
		y -= rowHeight;
		debugDialogParam = Util.CreateGameObject("Diagnostic_DebugONOFF", mCurrentPageObject).AddComponent<DebugDialogParam>();
		debugDialogParam.Init(Localization.Get("Debug_Diagnostic_DebugONOFF"), 0f);
		debugDialogParam.transform.localPosition = new Vector3(0f, y, 0f);
		y -= rowHeight;
		debugDialogParam = Util.CreateGameObject("Diagnostic_UsedMemory", mCurrentPageObject).AddComponent<DebugDialogParam>();
		debugDialogParam.Init(Localization.Get("Debug_Diagnostic_UsedMemory"), 0f);
		debugDialogParam.transform.localPosition = new Vector3(0f, y, 0f);
		y -= rowHeight;
		debugDialogParam = Util.CreateGameObject("Diagnostic_BatteryPower", mCurrentPageObject).AddComponent<DebugDialogParam>();
		debugDialogParam.Init(Localization.Get("Debug_Diagnostic_BatteryPower"), 0f);
		debugDialogParam.transform.localPosition = new Vector3(0f, y, 0f);
		y -= rowHeight;
		debugDialogParam = Util.CreateGameObject("Diagnostic_FieldStrength", mCurrentPageObject).AddComponent<DebugDialogParam>();
		debugDialogParam.Init(Localization.Get("Debug_Diagnostic_FieldStrength"), 0f);
		debugDialogParam.transform.localPosition = new Vector3(0f, y, 0f);
		y -= rowHeight;
		debugDialogParam = Util.CreateGameObject("Diagnostic_FreeDiskSize", mCurrentPageObject).AddComponent<DebugDialogParam>();
		debugDialogParam.Init("---", 0f);
		debugDialogParam.transform.localPosition = new Vector3(0f, y, 0f);
		y -= rowHeight;
		y -= rowHeight;
		y -= rowHeight;
		debugDialogParam = Util.CreateGameObject("Diagnostic_Crash", mCurrentPageObject).AddComponent<DebugDialogParam>();
		debugDialogParam.Init(Localization.Get("Debug_Diagnostic_Crash"), 0f);
		debugDialogParam.transform.localPosition = new Vector3(0f, y, 0f);
		y -= rowHeight;
		debugDialogParam = Util.CreateGameObject("Diagnostic_Crash2", mCurrentPageObject).AddComponent<DebugDialogParam>();
		debugDialogParam.Init(Localization.Get("Debug_Diagnostic_Crash"), 0f);
		debugDialogParam.transform.localPosition = new Vector3(0f, y, 0f);
		y -= rowHeight;
	}

	/// <summary>
	/// Reports the process bitness from the JALTAROUnity checks: 64 if the 64-bit check holds, else
	/// 32 if the 32-bit check holds, else -1; the 64-bit check is asked first, so it wins if both
	/// would hold.
	/// </summary>
	public static int DiagnosticBitMode
	{
		get
		{
			int result = -1;
			if (JALTAROUnity.is64bitPlatform())
			{
				result = 64;
			}
			else if (JALTAROUnity.is32bitPlatform())
			{
				result = 32;
			}
			else
			{
				result = -1;
			}
			return result;
		}
	}

	private void OnLeave_Diagnostic(DebugDialog self)
	{
		mBaseState.Change(BASE_STATE.MAIN);
	}

	/// <summary>
	/// Runs each frame in MAIN. The monitor is found by the name Debug_Monitor every frame rather
	/// than kept in a field, so a monitor made earlier is picked up again after a page switch and
	/// the rows always show its current flags.
	/// </summary>
	private void OnUpdate_Diagnostic(DebugDialog self)
	{
		DebugMonitor debugMonitor = null;
		DebugDialogParam debugDialogParam = GameObject.Find("Diagnostic_BitMode").GetComponent<DebugDialogParam>();
		if (debugDialogParam.CheckPushed())
		{
			int diagnosticBitMode = DiagnosticBitMode;
			// A press refreshes the row by passing the bit mode as every SetRange argument except
			// the second, which is 0; on a 64-bit platform all three become 64.
			debugDialogParam.SetRange(diagnosticBitMode, 0f, diagnosticBitMode, diagnosticBitMode);
		}
		GameObject gameObject = GameObject.Find("Debug_Monitor");
		if (gameObject != null)
		{
			debugMonitor = gameObject.GetComponent<DebugMonitor>();
		}
		debugDialogParam = GameObject.Find("Diagnostic_DebugONOFF").GetComponent<DebugDialogParam>();
		if (debugDialogParam.CheckPushed())
		{
			// The ON/OFF button toggles the monitor: destroys it if found, else creates it as a
			// child of Camera.main, which must exist at that moment.
			if (debugMonitor != null)
			{
				UnityEngine.Object.Destroy(debugMonitor.gameObject);
				// Object.Destroy takes effect at the end of the frame, and until then the
				// reference still compares as not null, so it is cleared by hand to make the rows
				// below see the monitor as gone.
				debugMonitor = null;
			}
			else
			{
				Camera main = Camera.main;
				debugMonitor = Util.CreateGameObject("Debug_Monitor", main.gameObject).AddComponent<DebugMonitor>();
			}
		}
		// The row shows 1 while a monitor exists and 0 once it is gone.
		debugDialogParam.mParamValue = (debugMonitor != null ? 1 : 0);
		debugDialogParam = GameObject.Find("Diagnostic_UsedMemory").GetComponent<DebugDialogParam>();
		// The memory, battery and signal buttons flip the matching monitor flag only when a
		// monitor exists; each row's value is then set to 1 or 0 from that flag, and to 0 with no
		// monitor.
		if (debugMonitor != null && debugDialogParam.CheckPushed())
		{
			debugMonitor.ShowUsedMemory = !debugMonitor.ShowUsedMemory;
		}
		debugDialogParam.SetRange((debugMonitor != null && debugMonitor.ShowUsedMemory) ? 1 : 0, 1f, 0f, 1f);
		debugDialogParam = GameObject.Find("Diagnostic_BatteryPower").GetComponent<DebugDialogParam>();
		if (debugMonitor != null && debugDialogParam.CheckPushed())
		{
			debugMonitor.ShowBatteryPower = !debugMonitor.ShowBatteryPower;
		}
		debugDialogParam.SetRange((debugMonitor != null && debugMonitor.ShowBatteryPower) ? 1 : 0, 1f, 0f, 1f);
		debugDialogParam = GameObject.Find("Diagnostic_FieldStrength").GetComponent<DebugDialogParam>();
		if (debugMonitor != null && debugDialogParam.CheckPushed())
		{
			debugMonitor.ShowSignalStrength = !debugMonitor.ShowSignalStrength;
		}
		debugDialogParam.SetRange((debugMonitor != null && debugMonitor.ShowSignalStrength) ? 1 : 0, 1f, 0f, 1f);
		debugDialogParam = GameObject.Find("Diagnostic_FreeDiskSize").GetComponent<DebugDialogParam>();
		if (debugDialogParam.CheckPushed())
		{
			// The free space figure is divided by 1048576.0, two to the twentieth, and shown with
			// three decimals; e.g. 524288000 becomes 500.000MB.
			double freeMegabytes = JALTAROUnity.getFreeDiskSpace(JALTAROUnity.getDataPath()) / 1048576.0;
			debugDialogParam.SetDesc(string.Format("{0:0.000}MB", freeMegabytes));
		}
		debugDialogParam = GameObject.Find("Diagnostic_Crash").GetComponent<DebugDialogParam>();
		if (debugDialogParam.CheckPushed())
		{
			// The crash-report call is wrapped in an empty catch so a failure there cannot stop
			// the crash call that follows.
			try
			{
				TwitterPlugin.PluginIF.setCrashReportInfo("At Exiting", true);
			}
			catch (Exception)
			{
			}
			// Both crash buttons make the same preparation and differ only in the argument, 0 or
			// 1, passed to JALTAROUnity.crash.
			JALTAROUnity.crash(0);
		}
		debugDialogParam = GameObject.Find("Diagnostic_Crash2").GetComponent<DebugDialogParam>();
		if (debugDialogParam.CheckPushed())
		{
			try
			{
				TwitterPlugin.PluginIF.setCrashReportInfo("At Exiting", true);
			}
			catch (Exception)
			{
			}
			JALTAROUnity.crash(1);
		}
	}

	/// <summary>
	/// Builds the GIFT page with 60-unit rows and gaps of 1.5 rows after ShowUDID and the ADID row.
	/// It also starts the birthday fetch and the coroutine that fills in that row.
	/// </summary>
	private void OnEnter_Gift(DebugDialog self)
	{
		float y = 230f;
		float rowHeight = 60f;
		mCategoryParam = Util.CreateGameObject("UUID", mCurrentPageObject).AddComponent<DebugDialogParam>();
		// The UUID row opens at the player's UUID.
		mCategoryParam.Init("UUID", mGame.mPlayer.UUID);
		mCategoryParam.transform.localPosition = new Vector3(0f, y, 0f);
		y -= rowHeight;
		mCategoryParam = Util.CreateGameObject("ShowUDID", mCurrentPageObject).AddComponent<DebugDialogParam>();
		mCategoryParam.Init("ShowUDID", false);
		mCategoryParam.transform.localPosition = new Vector3(0f, y, 0f);
		y -= rowHeight * 1.5f;
		mCategoryParam = Util.CreateGameObject("ShowADID", mCurrentPageObject).AddComponent<DebugDialogParam>();
		// The ADID row puts the advertising id straight into its label.
		mCategoryParam.Init("Debug_ADID : " + Network.AdvertisingID, 0f);
		mCategoryParam.transform.localPosition = new Vector3(0f, y, 0f);
		y -= rowHeight * 1.5f;
		mCategoryParam = Util.CreateGameObject("ClearFriendHelp", mCurrentPageObject).AddComponent<DebugDialogParam>();
		mCategoryParam.Init(Localization.Get("Debug_ClearFriendHelp"), false);
		mCategoryParam.transform.localPosition = new Vector3(0f, y, 0f);
		y -= rowHeight;
		mCategoryParam = Util.CreateGameObject("AddGem10", mCurrentPageObject).AddComponent<DebugDialogParam>();
		mCategoryParam.Init(Localization.Get("Debug_AddGem10"), false);
		mCategoryParam.transform.localPosition = new Vector3(0f, y, 0f);
		y -= rowHeight;
		mCategoryParam = Util.CreateGameObject("AddGem100", mCurrentPageObject).AddComponent<DebugDialogParam>();
		mCategoryParam.Init(Localization.Get("Debug_AddGem100"), false);
		mCategoryParam.transform.localPosition = new Vector3(0f, y, 0f);
		y -= rowHeight;
		mCategoryParam = Util.CreateGameObject("ResetGetTime", mCurrentPageObject).AddComponent<DebugDialogParam>();
		mCategoryParam.Init(Localization.Get("Debug_ResetGetTime"), false);
		mCategoryParam.transform.localPosition = new Vector3(0f, y, 0f);
		y -= rowHeight;
		mCategoryParam = Util.CreateGameObject("SetBirthday", mCurrentPageObject).AddComponent<DebugDialogParam>();
		mCategoryParam.Init(Localization.Get("Debug_Birthday"), false);
		mCategoryParam.transform.localPosition = new Vector3(0f, y, 0f);
		// Network_GetBirthday starts the request; GetBirthdayWait then polls GameMain's flags and
		// writes the result into the SetBirthday label once it arrives.
		mGame.Network_GetBirthday();
		StartCoroutine(GetBirthdayWait());
		y -= rowHeight;
		mRootY = y;
		on_gift_processing = false;
	}

	private void OnLeave_Gift(DebugDialog self)
	{
		on_gift_processing = false;
	}

	/// <summary>
	/// Runs each frame and returns at once unless mState is MAIN, so while a result dialog is up
	/// (WAIT) or the gem request is running (NETWORK_00_1 or NETWORK_00_2) no row is handled. Each
	/// row acts on IsChanged and calls DoProcess after acting.
	/// </summary>
	private void OnUpdate_Gift(DebugDialog self)
	{
		if (mState.GetStatus() != STATE.MAIN)
		{
			return;
		}
		DebugDialogParam component = GameObject.Find("ClearFriendHelp").GetComponent<DebugDialogParam>();
		if (component != null && component.IsChanged)
		{
			// Moves the last friend-help send times, the player's and each SendInfo entry's, back
			// to the Unix epoch in local time.
			mGame.mPlayer.Data.LastSentFriendHelpTime = DateTimeUtil.UnixLocalTimeEpoch;
			// The values are copied to a list first because the loop stores entries back into
			// SendInfo, and a Dictionary throws if it is changed while being enumerated.
			List<PlayerSendData> list = new List<PlayerSendData>(mGame.mPlayer.SendInfo.Values);
			for (int i = 0; i < list.Count; i++)
			{
				list[i].LastFriendHelpRequestTime = DateTimeUtil.UnixLocalTimeEpoch;
				mGame.mPlayer.SendInfo[list[i].UUID] = list[i];
			}
			component.DoProcess();
		}
		component = GameObject.Find("ShowUDID").GetComponent<DebugDialogParam>();
		if (component != null && component.IsChanged)
		{
			// Shows the three device ids in an OK dialog under ParentGameObject; mState goes to
			// WAIT so the page is frozen until SendFinishDialogClosed returns it to MAIN.
			mSendFinishDialog = Util.CreateGameObject("ShowUDIDDialog", ParentGameObject).AddComponent<ConfirmDialog>();
			string message = string.Format("UDID={0}\nUnityID={1}\nUniqueID={2}", Network.LANDALINPublishID, Network.UnityID, Network.LANDALINAuthID);
			mSendFinishDialog.Init("ShowUDID", message, ConfirmDialog.CONFIRM_DIALOG_STYLE.OK_ONLY);
			mSendFinishDialog.SetClosedCallback(SendFinishDialogClosed);
			mState.Reset(STATE.WAIT, true);
			component.DoProcess();
		}
		component = GameObject.Find("AddGem10").GetComponent<DebugDialogParam>();
		if (component != null && component.IsChanged)
		{
			// Requests 10 sub-currency; the result arrives later through Server_OnAddGem, and the
			// 100 button below works the same way.
			Network_AddGem(10);
			component.DoProcess();
		}
		component = GameObject.Find("AddGem100").GetComponent<DebugDialogParam>();
		if (component != null && component.IsChanged)
		{
			Network_AddGem(100);
			component.DoProcess();
		}
		component = GameObject.Find("ResetGetTime").GetComponent<DebugDialogParam>();
		if (component != null && component.IsChanged)
		{
			// Moves all six last-fetch timestamps back to the Unix epoch in local time.
			mGame.mPlayer.Data.LastGetSupportTime = DateTimeUtil.UnixLocalTimeEpoch;
			mGame.mPlayer.Data.LastGetSupportPurchaseTime = DateTimeUtil.UnixLocalTimeEpoch;
			mGame.mPlayer.Data.LastGetGiftTime = DateTimeUtil.UnixLocalTimeEpoch;
			mGame.mPlayer.Data.LastGetFriendTime = DateTimeUtil.UnixLocalTimeEpoch;
			mGame.mPlayer.Data.LastGetApplyTime = DateTimeUtil.UnixLocalTimeEpoch;
			mGame.mPlayer.Data.LastGiftExpiredCheckTime = DateTimeUtil.UnixLocalTimeEpoch;
			component.DoProcess();
		}
		component = GameObject.Find("SetBirthday").GetComponent<DebugDialogParam>();
		if (component != null && component.IsChanged)
		{
			// Opens the birthday input dialog beside this one, under its parent. The callback
			// captures component, updates its label and sends the entered birthday to the server;
			// mState is not changed while that dialog is open.
			AgeConfirmationDialog ageConfirmationDialog = Util.CreateGameObject("InputBirthdayDialog", base.transform.parent.gameObject).AddComponent<AgeConfirmationDialog>();
			ageConfirmationDialog.SetClosedCallback(delegate(string birthday)
			{
				component.mDesc.text = Localization.Get("Debug_Birthday") + " : " + birthday;
				mGame.Network_SetBirthday(birthday);
			});
			component.DoProcess();
		}
	}

	/// <summary>
	/// Starts a debug sub-currency grant of a_quantity and records its progress in mAddGemCheckDone
	/// and mAddGemSuccess, which Update reads in NETWORK_00_1. Both flags are cleared first so a
	/// result from an earlier request is not reused.
	/// </summary>
	private void Network_AddGem(int a_quantity)
	{
		mAddGemCheckDone = false;
		mAddGemSuccess = false;
		// While busy or outside MAIN the request is refused: done is set with success false, but
		// mState stays as it was, so no error dialog follows.
		if (GetBusy())
		{
			mAddGemCheckDone = true;
		}
		else
		{
			if (mState.GetStatus() != STATE.MAIN)
			{
				mAddGemCheckDone = true;
				return;
			}
			// The state moves to NETWORK_00_1 before the call, so whether the reply handler runs
			// during the call or later, it finds that state set and can move it on to
			// NETWORK_00_2.
			mState.Reset(STATE.NETWORK_00_1, true);
			GiftItemData itemData = new GiftItemData();
			// The request is one consume-category item of kind SUB_CURRENCY, item id 1, in the
			// given quantity.
			itemData.ItemCategory = (int)Def.ITEM_CATEGORY.CONSUME;
			itemData.ItemKind = (int)Def.CONSUME_ID.SUB_CURRENCY;
			itemData.ItemID = 1;
			itemData.Quantity = a_quantity;
			// A true return means the request went out and the flags wait for Server_OnAddGem;
			// false falls through to done with success false, which the NETWORK_00_1 step turns
			// into the NO SEND dialog.
			if (ServerIAP.DebugSubCurrencyCharge(itemData))
			{
				return;
			}
		}
		mAddGemCheckDone = true;
	}

	/// <summary>
	/// Reply handler, subscribed in Start to ServerIAP.DebugSubcurrencyChargeEvent and removed in
	/// OnCloseFinished. Result 0 counts as success and any other value as failure; either way the
	/// title and message are set and mState jumps to NETWORK_00_2, where Update shows them.
	/// </summary>
	private void Server_OnAddGem(int result, object res_obj)
	{
		if (result == 0)
		{
			mAddGemTitle = "SUCCESS";
			mAddGemMessage = Localization.Get("Debug_AddGem_Success");
			mAddGemSuccess = true;
		}
		else
		{
			mAddGemTitle = "FAILED";
			mAddGemMessage = Localization.Get("Debug_AddGem_Failed");
		}
		mAddGemCheckDone = true;
		mState.Reset(STATE.NETWORK_00_2, true);
	}

	/// <summary>
	/// Shared close handler for mSendFinishDialog: clears the field and returns mState to MAIN so
	/// the page runs again.
	/// </summary>
	private void SendFinishDialogClosed(ConfirmDialog.SELECT_ITEM i)
	{
		mSendFinishDialog = null;
		mState.Change(STATE.MAIN);
	}

	/// <summary>
	/// Waits for the birthday request by checking GameMain.mGetBirthdayCheckDone once per frame,
	/// with no time limit. The row is found again after the wait because the page may have been
	/// switched meanwhile; then go is null and nothing is written.
	/// </summary>
	private IEnumerator GetBirthdayWait()
	{
		while (!GameMain.mGetBirthdayCheckDone)
		{
			yield return 0;
		}
		GameObject go = GameObject.Find("SetBirthday");
		if (GameMain.mGetBirthdaySucceed && go != null)
		{
			DebugDialogParam param = go.GetComponent<DebugDialogParam>();
			string birthday = string.Empty;
			// An empty or null stored birthday is shown as NOT ENTRY.
			if (string.IsNullOrEmpty(GameMain.mGetBirthdayValue))
			{
				birthday = "NOT ENTRY";
			}
			else
			{
				birthday = GameMain.mGetBirthdayValue;
			}
			param.mDesc.text = Localization.Get("Debug_Birthday") + " : " + birthday;
		}
	}

	/// <summary>
	/// Builds the MAP page with 64-unit rows. A non-event series gets the season event tools and
	/// map helpers; an event series gets the two star rows, and only when SetGameState gave a
	/// GameStateEventStar. The MaintenanceMode toggle is added in both cases.
	/// </summary>
	private void OnEnter_Map(DebugDialog self)
	{
		float y = 230f;
		float rowHeight = 64f;
		DebugDialogParam debugDialogParam;
		SMMapPageData currentMapPageData = GameMain.GetCurrentMapPageData();
		if (!Def.IsEventSeries(mGame.mPlayer.Data.CurrentSeries))
		{
			int maxStage;
			int maxSub;
			PlayerMapData mapData;
			mGame.mPlayer.Data.GetMapData(mGame.mPlayer.Data.CurrentSeries, out mapData);
			// Splits the series' MaxLevel to show its stage part in the LocalMaxLevel row.
			Def.SplitStageNo(mapData.MaxLevel, out maxStage, out maxSub);
			debugDialogParam = Util.CreateGameObject("SeasonEvent", mCurrentPageObject).AddComponent<DebugDialogParam>();
			// The SeasonEvent slider runs from -1 to the number of in-session events minus one;
			// e.g. three events give -1 to 2. OnUpdate_Map uses the value itself as the event id
			// and does not index InSessionEventList with it.
			debugDialogParam.Init(Localization.Get("Debug_SeasonEvent"), 0f, 1f, -1f, mGame.mEventData.InSessionEventList.Count - 1);
			debugDialogParam.transform.localPosition = new Vector3(0f, y, 0f);
			y -= rowHeight;
			debugDialogParam = Util.CreateGameObject("SeasonEventTime", mCurrentPageObject).AddComponent<DebugDialogParam>();
			// Minutes until the season event ends, 0 to 720 in steps of 10; 0 leaves the event
			// times alone.
			debugDialogParam.Init(Localization.Get("Debug_SeasonEventTime"), 0f, 10f, 0f, 720f);
			debugDialogParam.transform.localPosition = new Vector3(0f, y, 0f);
			y -= rowHeight;
			debugDialogParam = Util.CreateGameObject("SeasonEventReset", mCurrentPageObject).AddComponent<DebugDialogParam>();
			debugDialogParam.Init(Localization.Get("Debug_SeasonEventReset"), false);
			debugDialogParam.transform.localPosition = new Vector3(0f, y, 0f);
			y -= rowHeight;
			debugDialogParam = Util.CreateGameObject("LocalMaxLevel", mCurrentPageObject).AddComponent<DebugDialogParam>();
			string key = Def.SeriesPrefix[mGame.mPlayer.Data.CurrentSeries];
			debugDialogParam.Init(Localization.Get("PageMaxLvl ") + key, maxStage);
			debugDialogParam.transform.localPosition = new Vector3(0f, y, 0f);
			y -= rowHeight;
			debugDialogParam = Util.CreateGameObject("CollectKeys", mCurrentPageObject).AddComponent<DebugDialogParam>();
			debugDialogParam.Init(Localization.Get("Debug_CollectKeys"), false);
			debugDialogParam.transform.localPosition = new Vector3(0f, y, 0f);
			y -= rowHeight;
			debugDialogParam = Util.CreateGameObject("AllStray", mCurrentPageObject).AddComponent<DebugDialogParam>();
			debugDialogParam.Init(Localization.Get("Debug_AllStray"), false);
			debugDialogParam.transform.localPosition = new Vector3(0f, y, 0f);
			y -= rowHeight;
			debugDialogParam = Util.CreateGameObject("NextNotice", mCurrentPageObject).AddComponent<DebugDialogParam>();
			debugDialogParam.Init(Localization.Get("Debug_NextNotice"), false);
			debugDialogParam.transform.localPosition = new Vector3(0f, y, 0f);
			y -= rowHeight;
			debugDialogParam = Util.CreateGameObject("SelectSeries", mCurrentPageObject).AddComponent<DebugDialogParam>();
			debugDialogParam.Init(Localization.Get("Debug_SelectSeries"), false);
			debugDialogParam.transform.localPosition = new Vector3(0f, y, 0f);
			y -= rowHeight;
		}
		else
		{
			GameStateEventStar gameStateEventStar = mGameState as GameStateEventStar;
			if (gameStateEventStar != null)
			{
				int maxStars = gameStateEventStar.GetMaxStars();
				int playerStars = gameStateEventStar.GetPlayerStars(true);
				debugDialogParam = Util.CreateGameObject("StarNum", mCurrentPageObject).AddComponent<DebugDialogParam>();
				// The star slider opens at, and bottoms out at, the player's current stars, with
				// the event's maximum as its top.
				debugDialogParam.Init(Localization.Get("Debug_StarNum"), playerStars, 1f, playerStars, maxStars);
				debugDialogParam.transform.localPosition = new Vector3(0f, y, 0f);
				y -= rowHeight;
				debugDialogParam = Util.CreateGameObject("NextStarNum", mCurrentPageObject).AddComponent<DebugDialogParam>();
				debugDialogParam.Init(Localization.Get("Debug_NextStarNum"), false);
				debugDialogParam.transform.localPosition = new Vector3(0f, y, 0f);
				y -= rowHeight;
			}
		}
		debugDialogParam = Util.CreateGameObject("MaintenanceMode", mCurrentPageObject).AddComponent<DebugDialogParam>();
		debugDialogParam.Init(Localization.Get("Debug_MaintenanceMode"), mGame.mGameProfile.IsMaintenanceMode);
		debugDialogParam.transform.localPosition = new Vector3(0f, y, 0f);
		y -= rowHeight;
	}

	private void OnLeave_Map(DebugDialog self)
	{
	}

	/// <summary>
	/// Runs each frame in MAIN. The non-event branch edits the first season event entry, resets
	/// event data, grants road block accessories and sets map flags; the event branch forces the
	/// star count. Both end with the maintenance toggle.
	/// </summary>
	private void OnUpdate_Map(DebugDialog self)
	{
		DebugDialogParam component;
		if (!Def.IsEventSeries(mGame.mPlayer.Data.CurrentSeries))
		{
			component = GameObject.Find("SeasonEvent").GetComponent<DebugDialogParam>();
			int eventID = -1;
			if (component != null && component.IsChanged)
			{
				component.DoProcess();
				eventID = (int)component.mParamValue;
				// With -1, the events are cleared and the polling interval goes back to its
				// constant. The SeasonEventTime label is cut back to the text before '=' to
				// remove the end time shown.
				if (eventID == -1)
				{
					mGame.mEventProfile.SeasonEventList.Clear();
					DebugDialogParam timeParam = GameObject.Find("SeasonEventTime").GetComponent<DebugDialogParam>();
					string[] parts = timeParam.mDesc.text.Split('=');
					timeParam.SetDesc(parts[0]);
					GameMain.GET_GAME_INFO_FREQ = Constants.GET_GAME_INFO_FREQ;
				}
				else
				{
					// If no season event exists yet, one is made running from now to one day later
					// with HelpID 1; later choices only rewrite entry 0.
					if (mGame.mEventProfile.SeasonEventList.Count == 0)
					{
						SeasonEventSettings seasonEventSettings = new SeasonEventSettings();
						DateTime now = DateTime.Now;
						seasonEventSettings.StartTime = (long)DateTimeUtil.DateTimeToUnixTimeStamp(now);
						seasonEventSettings.EndTime = (long)DateTimeUtil.DateTimeToUnixTimeStamp(now.AddDays(1.0));
						seasonEventSettings.HelpID = 1;
						mGame.mEventProfile.SeasonEventList.Add(seasonEventSettings);
					}
					// Only entry 0 is edited: its EventID becomes the slider value and its HelpURL
					// is built from the app name and the id padded to two digits, e.g. 7 becomes
					// 07.
					mGame.mEventProfile.SeasonEventList[0].EventID = eventID;
					mGame.mEventProfile.SeasonEventList[0].HelpURL = string.Format("https://promo.example/howto/{1}/event{0:00}/event{0:00}.html", eventID, SingletonMonoBehaviour<Network>.Instance.AppName);
				}
				// Remembered so the SeasonEventReset toggle knows which event to reset.
				mTempEventID = eventID;
			}
			component = GameObject.Find("SeasonEventTime").GetComponent<DebugDialogParam>();
			// Runs every frame while the slider is above 0 and an entry exists; e.g. 30 sets entry
			// 0's end to 30 minutes from now, pulls a start that lies in the future back to now,
			// shows the end after the '=' in the label and sets GET_GAME_INFO_FREQ to 30.
			int endMinutes = (int)component.mParamValue;
			if (mGame.mEventProfile.SeasonEventList.Count > 0 && endMinutes > 0)
			{
				DateTime now = DateTime.Now;
				DateTime endTime = now.AddMinutes(endMinutes);
				if (mGame.mEventProfile.SeasonEventList[0].StartTime > (long)DateTimeUtil.DateTimeToUnixTimeStamp(now))
				{
					mGame.mEventProfile.SeasonEventList[0].StartTime = (long)DateTimeUtil.DateTimeToUnixTimeStamp(now);
				}
				mGame.mEventProfile.SeasonEventList[0].EndTime = (long)DateTimeUtil.DateTimeToUnixTimeStamp(endTime);
				// The label is cut at the first '=' before the new end time is added, so repeated
				// updates replace the time instead of appending to it.
				string[] parts = component.mDesc.text.Split('=');
				component.SetDesc(parts[0] + "=\n" + string.Format("{0}/{1} {2}:{3}", endTime.Month, endTime.Day, endTime.Hour, endTime.Minute));
				GameMain.GET_GAME_INFO_FREQ = endMinutes;
			}
			component = GameObject.Find("SeasonEventReset").GetComponent<DebugDialogParam>();
			// Acts only once an event id has been picked since the last reset. With the toggle on,
			// the SM_EV map data for that event is removed, its unlocked accessories are reset and
			// mDebugForceStarNum is zeroed; a dialog is shown only if RemoveMapData returned true.
			if (mTempEventID != -1 && component.IsChanged)
			{
				component.DoProcess();
				if (component.mToggle)
				{
					PlayerEventData eventData;
					mGame.mPlayer.Data.GetMapData(Def.SERIES.SM_EV, mTempEventID, out eventData);
					if (eventData != null)
					{
						bool removed = mGame.mPlayer.Data.RemoveMapData(mTempEventID, eventData);
						List<AccessoryData> accessoryBySeries = mGame.GetAccessoryBySeries(Def.SERIES.SM_EV, mTempEventID);
						if (accessoryBySeries.Count > 0)
						{
							foreach (AccessoryData accessory in accessoryBySeries)
							{
								if (mGame.mPlayer.IsAccessoryUnlock(accessory.Index))
								{
									mGame.mPlayer.ResetAccessory(accessory.Index);
								}
							}
						}
						mGame.mDebugForceStarNum = 0;
						if (removed)
						{
							mSendFinishDialog = Util.CreateGameObject("ConfirmDialog", ParentGameObject).AddComponent<ConfirmDialog>();
							string message = string.Format("EventID={0}\nData Reset!!", mTempEventID);
							mSendFinishDialog.Init("Event Data Reset", message, ConfirmDialog.CONFIRM_DIALOG_STYLE.OK_ONLY);
							mSendFinishDialog.SetClosedCallback(delegate
							{
								mState.Change(STATE.MAIN);
							});
							mState.Reset(STATE.WAIT, true);
						}
					}
				}
				// Cleared whether or not the toggle was on, so each chosen event can be reset
				// once.
				mTempEventID = -1;
			}
			component = GameObject.Find("CollectKeys").GetComponent<DebugDialogParam>();
			if (component != null && component.IsChanged)
			{
				component.DoProcess();
				PlayerMapData mapData;
				mGame.mPlayer.Data.GetMapData(mGame.mPlayer.Data.CurrentSeries, out mapData);
				// Finds the road block at the stage part of NextRoadBlockLevel, adds every
				// accessory tied to its level and lists them as type:index lines in an OK dialog.
				// Without a matching road block nothing is added and no dialog opens.
				int nextRoadBlockLevel = mapData.NextRoadBlockLevel;
				int roadBlockStage;
				int roadBlockSub;
				Def.SplitStageNo(nextRoadBlockLevel, out roadBlockStage, out roadBlockSub);
				SMMapPageData smMapPageData = GameMain.GetCurrentMapPageData();
				SMRoadBlockSetting roadBlock = smMapPageData.GetRoadBlock(roadBlockStage, 0, 0);
				if (roadBlock != null)
				{
					int roadBlockLevel = roadBlock.RoadBlockLevel;
					List<AccessoryData> roadBlockAccessory = mGame.GetRoadBlockAccessory(roadBlockLevel);
					string message = "AccessoryID=\n";
					for (int i = 0; i < roadBlockAccessory.Count; i++)
					{
						mGame.mPlayer.AddAccessory(roadBlockAccessory[i]);
						message += string.Format("{0}:{1}\n", roadBlockAccessory[i].AccessoryType, roadBlockAccessory[i].Index);
					}
					mSendFinishDialog = Util.CreateGameObject("ConfirmDialog", ParentGameObject).AddComponent<ConfirmDialog>();
					mSendFinishDialog.Init("Collect Keys", message, ConfirmDialog.CONFIRM_DIALOG_STYLE.OK_ONLY);
					mSendFinishDialog.SetClosedCallback(delegate
					{
						mState.Change(STATE.MAIN);
					});
					mState.Reset(STATE.WAIT, true);
				}
			}
			component = GameObject.Find("AllStray").GetComponent<DebugDialogParam>();
			if (component != null && component.IsChanged)
			{
				// AllStray follows the toggle value.
				mGame.AllStray = component.mToggle;
				component.DoProcess();
			}
			component = GameObject.Find("NextNotice").GetComponent<DebugDialogParam>();
			if (component != null && component.IsChanged)
			{
				// Sets mNextSeasonNotice and closes the dialog through OnCancelPushed. No
				// ClearLevel row exists on this page, so OnPageMapClosed does nothing here; if the
				// dialog is busy the close is skipped but the flag stays set.
				mGame.mNextSeasonNotice = true;
				OnCancelPushed(null);
			}
			component = GameObject.Find("SelectSeries").GetComponent<DebugDialogParam>();
			if (component != null && component.IsChanged)
			{
				// Same pattern for mSelectSeries.
				mGame.mSelectSeries = true;
				OnCancelPushed(null);
			}
		}
		else
		{
			GameObject starNumObject = GameObject.Find("StarNum");
			GameObject nextStarNumObject = GameObject.Find("NextStarNum");
			if (starNumObject != null)
			{
				component = starNumObject.GetComponent<DebugDialogParam>();
				if (component != null)
				{
					// While the star row exists, mDebugForceStarNum follows the slider every
					// frame.
					mGame.mDebugForceStarNum = (int)component.mParamValue;
				}
				// nextStarNumObject is dereferenced without a null check. Both star rows are created
				// together in OnEnter_Map.
				DebugDialogParam nextStarParam = nextStarNumObject.GetComponent<DebugDialogParam>();
				if (nextStarParam != null && nextStarParam.IsChanged)
				{
					if (nextStarParam.mToggle)
					{
						GameStateEventStar gameStateEventStar = mGameState as GameStateEventStar;
						if (gameStateEventStar != null)
						{
							string strOnlyKey = string.Empty;
							// Asks for the star count of the next road block; a nonzero count
							// moves both the slider and the forced star number to it, while 0
							// leaves both alone.
							int nextRoadBlockStars = gameStateEventStar.GetNextRoadBlockStars(out strOnlyKey);
							if (nextRoadBlockStars != 0)
							{
								component.SetValue(nextRoadBlockStars);
								mGame.mDebugForceStarNum = nextRoadBlockStars;
							}
						}
					}
					nextStarParam.DoProcess();
				}
			}
		}
		component = GameObject.Find("MaintenanceMode").GetComponent<DebugDialogParam>();
		// The toggle's own value is not read: MaintenanceMode is set to the opposite of the
		// profile's current IsMaintenanceMode, 0 or 1, and then Debug_MaintenanceMode is called.
		if (component == null || !component.IsChanged)
		{
			return;
		}
		if (mGame.mGameProfile.IsMaintenanceMode)
		{
			mGame.mGameProfile.MaintenanceMode = 0;
		}
		else
		{
			mGame.mGameProfile.MaintenanceMode = 1;
		}
		component.DoProcess();
		mGame.Debug_MaintenanceMode();
	}

	/// <summary>
	/// Runs from OnCancelPushed just before Close and applies the CHEAT page's stage-clear cheat.
	/// It acts only while the CHEAT page is open, since only then does a ClearLevel row exist.
	/// </summary>
	private void OnPageMapClosed()
	{
		DebugDialogParam component;
		GameObject gameObject = GameObject.Find("ClearLevel");
		if (gameObject == null)
		{
			return;
		}
		component = gameObject.GetComponent<DebugDialogParam>();
		// The slider is zero-based (mFirstStage = playableStage - 1). Def.GetStageNo turns both ends back
		// into stage numbers, so nothing is cleared unless the value was moved away from where it
		// started.
		if ((int)component.mParamValue != mFirstStage)
		{
			// E.g. mFirstStage 14 and a slider at 29 clear from Def.GetStageNo(14, 0) to
			// Def.GetStageNo(29, 0), with sub stages when mCheatClearIncludeSub is true.
			int fromStageNo = Def.GetStageNo(mFirstStage, 0);
			int toStageNo = Def.GetStageNo((int)component.mParamValue, 0);
			GameMain.DebugCheatStageClear(fromStageNo, toStageNo, mCheatClearIncludeSub);
		}
	}

	/// <summary>
	/// Builds the MOVABLE_PARAM page. Each row opens at the current static Def value with its own
	/// step and limits, e.g. Gravity with step 1 between 1000 and 3000; OnUpdate_MovableParam
	/// copies every row back each frame.
	/// </summary>
	private void OnEnter_MovableParam(DebugDialog self)
	{
		float y = 230f;
		float rowHeight = 70f;
		DebugDialogParam debugDialogParam = Util.CreateGameObject("Gravity", mCurrentPageObject).AddComponent<DebugDialogParam>();
		debugDialogParam.Init(Localization.Get("Debug_Gravity"), Def.GRAVITY, 1f, 1000f, 3000f);
		debugDialogParam.transform.localPosition = new Vector3(0f, y, 0f);
		y -= rowHeight;
		debugDialogParam = Util.CreateGameObject("Fall", mCurrentPageObject).AddComponent<DebugDialogParam>();
		debugDialogParam.Init(Localization.Get("Debug_FallInit"), Def.FALL_INIT_SPEED_RATIO, 0.1f, 0.01f, 1f);
		debugDialogParam.transform.localPosition = new Vector3(0f, y, 0f);
		y -= rowHeight;
		debugDialogParam = Util.CreateGameObject("Swap", mCurrentPageObject).AddComponent<DebugDialogParam>();
		debugDialogParam.Init(Localization.Get("Debug_Swap"), Def.SWAP_SPEED, 10f, 10f, 1280f);
		debugDialogParam.transform.localPosition = new Vector3(0f, y, 0f);
		y -= rowHeight;
		debugDialogParam = Util.CreateGameObject("SwapRet", mCurrentPageObject).AddComponent<DebugDialogParam>();
		debugDialogParam.Init(Localization.Get("Debug_SwapRet"), Def.SWAPRET_SPEED, 10f, 10f, 1280f);
		debugDialogParam.transform.localPosition = new Vector3(0f, y, 0f);
		y -= rowHeight;
		debugDialogParam = Util.CreateGameObject("GatherTime", mCurrentPageObject).AddComponent<DebugDialogParam>();
		debugDialogParam.Init(Localization.Get("Debug_GatherTime"), Def.GATHER_CHECK_WAIT_TIMER, 0.01f, 0.01f, 1f);
		debugDialogParam.transform.localPosition = new Vector3(0f, y, 0f);
		y -= rowHeight;
		debugDialogParam = Util.CreateGameObject("FallSpeedMax", mCurrentPageObject).AddComponent<DebugDialogParam>();
		// FallSpeedMax is kept between -5000 and -1000, a range of negative values only.
		debugDialogParam.Init(Localization.Get("Debug_FallSpeedMax"), Def.FALL_SPEED_MAX, 1f, -5000f, -1000f);
		debugDialogParam.transform.localPosition = new Vector3(0f, y, 0f);
		y -= rowHeight;
		debugDialogParam = Util.CreateGameObject("BombBTimer", mCurrentPageObject).AddComponent<DebugDialogParam>();
		debugDialogParam.Init(Localization.Get("Debug_BombBTimer"), Def.BOMB_B_STAY_TIME, 0.1f, 0.1f, 5f);
		debugDialogParam.transform.localPosition = new Vector3(0f, y, 0f);
		y -= rowHeight;
		debugDialogParam = Util.CreateGameObject("WaveBombTimer", mCurrentPageObject).AddComponent<DebugDialogParam>();
		debugDialogParam.Init(Localization.Get("Debug_WaveBombTimer"), Def.WAVE_BOMB_SECOND_CROSS_TIME, 0.1f, 0f, 3f);
		debugDialogParam.transform.localPosition = new Vector3(0f, y, 0f);
		y -= rowHeight;
		debugDialogParam = Util.CreateGameObject("ExplosionScale", mCurrentPageObject).AddComponent<DebugDialogParam>();
		debugDialogParam.Init(Localization.Get("Debug_ExpScale"), Def.EXPLOSION_SCALE_RANDOM, 0.01f, 0f, 2f);
		debugDialogParam.transform.localPosition = new Vector3(0f, y, 0f);
		y -= rowHeight;
		debugDialogParam = Util.CreateGameObject("ExplosionDelay", mCurrentPageObject).AddComponent<DebugDialogParam>();
		debugDialogParam.Init(Localization.Get("Debug_ExpDelay"), Def.EXPLOSION_DELAY_RANDOM, 0.01f, 0f, 2f);
		debugDialogParam.transform.localPosition = new Vector3(0f, y, 0f);
		y -= rowHeight;
	}

	private void OnLeave_MovableParam(DebugDialog self)
	{
	}

	/// <summary>
	/// Writes every row into its Def field each frame, changed or not, so the game sees new values
	/// at once; the values stay in Def after the page is left, as nothing here restores them.
	/// </summary>
	private void OnUpdate_MovableParam(DebugDialog self)
	{
		DebugDialogParam component = GameObject.Find("Gravity").GetComponent<DebugDialogParam>();
		Def.GRAVITY = component.mParamValue;
		component = GameObject.Find("Fall").GetComponent<DebugDialogParam>();
		Def.FALL_INIT_SPEED_RATIO = component.mParamValue;
		component = GameObject.Find("Swap").GetComponent<DebugDialogParam>();
		Def.SWAP_SPEED = component.mParamValue;
		component = GameObject.Find("SwapRet").GetComponent<DebugDialogParam>();
		Def.SWAPRET_SPEED = component.mParamValue;
		component = GameObject.Find("GatherTime").GetComponent<DebugDialogParam>();
		Def.GATHER_CHECK_WAIT_TIMER = component.mParamValue;
		component = GameObject.Find("FallSpeedMax").GetComponent<DebugDialogParam>();
		Def.FALL_SPEED_MAX = component.mParamValue;
		component = GameObject.Find("BombBTimer").GetComponent<DebugDialogParam>();
		Def.BOMB_B_STAY_TIME = component.mParamValue;
		component = GameObject.Find("WaveBombTimer").GetComponent<DebugDialogParam>();
		Def.WAVE_BOMB_SECOND_CROSS_TIME = component.mParamValue;
		component = GameObject.Find("ExplosionScale").GetComponent<DebugDialogParam>();
		Def.EXPLOSION_SCALE_RANDOM = component.mParamValue;
		component = GameObject.Find("ExplosionDelay").GetComponent<DebugDialogParam>();
		Def.EXPLOSION_DELAY_RANDOM = component.mParamValue;
	}

	/// <summary>
	/// Builds the PARTNER page. It starts on mCompanionData[0], so that list must not be empty, and
	/// records index and level for change detection. The effect rows list every key of
	/// Res.ResSsAnimationDict, which needs at least one entry for mEffectKeys[0].
	/// </summary>
	private void OnEnter_Partner(DebugDialog self)
	{
		float y = 230f;
		float rowHeight = 60f;
		mData = mGame.mCompanionData[0];
		mPrevIndex = 0;
		DebugDialogParam debugDialogParam = Util.CreateGameObject("SelectPartner", mCurrentPageObject).AddComponent<DebugDialogParam>();
		debugDialogParam.Init(Localization.Get(mData.name), mData.index, 1f, 0f, mGame.mCompanionData.Count - 1);
		debugDialogParam.transform.localPosition = new Vector3(0f, y, 0f);
		y -= rowHeight;
		bool unlocked = mPrevUnlock = mGame.mPlayer.IsCompanionUnlock(mData.index);
		debugDialogParam = Util.CreateGameObject("SelectPartnerUnlock", mCurrentPageObject).AddComponent<DebugDialogParam>();
		debugDialogParam.Init("Unlock", unlocked);
		debugDialogParam.transform.localPosition = new Vector3(0f, y, 0f);
		y -= rowHeight;
		int companionLevel = mGame.mPlayer.GetCompanionLevel(mData.index);
		mPrevLevel = companionLevel;
		debugDialogParam = Util.CreateGameObject("SelectPartnerLvl", mCurrentPageObject).AddComponent<DebugDialogParam>();
		// Level slider from 1 to Constants.MAX_CHARA_LEVEL, opening at the companion's current
		// level.
		debugDialogParam.Init("Level", companionLevel, 1f, 1f, Constants.MAX_CHARA_LEVEL);
		debugDialogParam.transform.localPosition = new Vector3(0f, y, 0f);
		y -= rowHeight;
		debugDialogParam = Util.CreateGameObject("SelectPartnerReset", mCurrentPageObject).AddComponent<DebugDialogParam>();
		debugDialogParam.Init("Reset", false);
		debugDialogParam.transform.localPosition = new Vector3(0f, y, 0f);
		y -= rowHeight;
		debugDialogParam = Util.CreateGameObject("AllPartnerUnlock", mCurrentPageObject).AddComponent<DebugDialogParam>();
		debugDialogParam.Init(Localization.Get("Debug_CompanionOpen"), false);
		debugDialogParam.transform.localPosition = new Vector3(0f, y, 0f);
		y -= rowHeight;
		debugDialogParam = Util.CreateGameObject("AllPartnerUnlock2", mCurrentPageObject).AddComponent<DebugDialogParam>();
		debugDialogParam.Init(Localization.Get("Debug_CompanionOpen2"), false);
		debugDialogParam.transform.localPosition = new Vector3(0f, y, 0f);
		y -= rowHeight;
		debugDialogParam = Util.CreateGameObject("AllWallpaperUnlock", mCurrentPageObject).AddComponent<DebugDialogParam>();
		debugDialogParam.Init(Localization.Get("Debug_WallPaperOpen"), false);
		debugDialogParam.transform.localPosition = new Vector3(0f, y, 0f);
		// A 1.2-row gap, 72 units, separates the companion rows from the effect test rows.
		y -= rowHeight * 1.2f;
		// Rebuilt on every enter so the list matches the dictionary's current keys; the
		// SelectEffect value is a position in it.
		mEffectKeys.Clear();
		foreach (KeyValuePair<string, Res.SsAnimDictInfo> item in Res.ResSsAnimationDict)
		{
			mEffectKeys.Add(item.Key);
		}
		debugDialogParam = Util.CreateGameObject("SelectEffect", mCurrentPageObject).AddComponent<DebugDialogParam>();
		debugDialogParam.Init(mEffectKeys[0], 0f, 1f, 0f, mEffectKeys.Count - 1);
		debugDialogParam.transform.localPosition = new Vector3(0f, y, 0f);
		y -= rowHeight;
		debugDialogParam = Util.CreateGameObject("EffectInterval", mCurrentPageObject).AddComponent<DebugDialogParam>();
		// Effect interval from 0 to 3 in steps of 0.01, opening at 0.1; the make count below runs
		// from 1 to 2000.
		debugDialogParam.Init("Interval", 0.1f, 0.01f, 0f, 3f);
		debugDialogParam.transform.localPosition = new Vector3(0f, y, 0f);
		y -= rowHeight;
		debugDialogParam = Util.CreateGameObject("MakeCount", mCurrentPageObject).AddComponent<DebugDialogParam>();
		debugDialogParam.Init("MakeCount", 1f, 1f, 1f, 2000f);
		debugDialogParam.transform.localPosition = new Vector3(0f, y, 0f);
		y -= rowHeight;
		debugDialogParam = Util.CreateGameObject("EffectPlay", mCurrentPageObject).AddComponent<DebugDialogParam>();
		debugDialogParam.Init("PLAY!", false);
		debugDialogParam.transform.localPosition = new Vector3(0f, y, 0f);
		y -= rowHeight;
		debugDialogParam = Util.CreateGameObject("ScoreEffectPlay", mCurrentPageObject).AddComponent<DebugDialogParam>();
		debugDialogParam.Init("PLAY SCORE EFFECT!", false);
		debugDialogParam.transform.localPosition = new Vector3(0f, y, 0f);
		y -= rowHeight;
	}

	private void OnLeave_Partner(DebugDialog self)
	{
		mBaseState.Change(BASE_STATE.MAIN);
	}

	/// <summary>
	/// Runs each frame in MAIN. All row inputs are read first, then applied in order: companion
	/// switch, unlock, level, XP reset, unlock all, unlock all with levels, wallpapers, and finally
	/// the effect test settings copied into mGame.
	/// </summary>
	private void OnUpdate_Partner(DebugDialog self)
	{
		DebugDialogParam component = GameObject.Find("SelectPartner").GetComponent<DebugDialogParam>();
		int partnerIndex = (int)component.mParamValue;
		component = GameObject.Find("SelectPartnerUnlock").GetComponent<DebugDialogParam>();
		// The unlock toggle counts only when it changed and reports a press; DoProcess is called
		// every frame whether or not it did.
		bool unlockPushed = component.IsChanged && component.CheckPushed();
		component.DoProcess();
		component = GameObject.Find("SelectPartnerLvl").GetComponent<DebugDialogParam>();
		int level = (int)component.mParamValue;
		component = GameObject.Find("SelectPartnerReset").GetComponent<DebugDialogParam>();
		bool resetPushed = component.CheckPushed();
		component = GameObject.Find("AllPartnerUnlock").GetComponent<DebugDialogParam>();
		bool unlockAllPushed = component.CheckPushed();
		component = GameObject.Find("AllPartnerUnlock2").GetComponent<DebugDialogParam>();
		bool unlockAllMaxPushed = component.CheckPushed();
		bool partnerSwitched = false;
		// A new slider value saves the game, switches mData and refreshes the name, level and
		// unlock rows from the player's data. partnerSwitched then stops the level block below
		// from writing the refreshed level back on this frame.
		if (partnerIndex != mPrevIndex && partnerIndex < mGame.mCompanionData.Count)
		{
			mGame.Save();
			partnerSwitched = true;
			mPrevIndex = partnerIndex;
			mData = mGame.mCompanionData[partnerIndex];
			component = GameObject.Find("SelectPartner").GetComponent<DebugDialogParam>();
			component.SetDesc(Localization.Get(mData.name));
			component = GameObject.Find("SelectPartnerLvl").GetComponent<DebugDialogParam>();
			int companionLevel = mGame.mPlayer.GetCompanionLevel(mData.index);
			component.SetValue(companionLevel);
			level = companionLevel;
			component = GameObject.Find("SelectPartnerUnlock").GetComponent<DebugDialogParam>();
			bool unlocked = mGame.mPlayer.IsCompanionUnlock(mData.index);
			component.SetValue(unlocked ? 1f : 0f);
			mPrevUnlock = unlocked;
		}
		// Unlock goes one way only: a locked companion is unlocked, and an unlocked one is left as
		// it is.
		if (mData != null && unlockPushed && !mGame.mPlayer.IsCompanionUnlock(mData.index))
		{
			mGame.mPlayer.UnlockCompanion(mData.index);
		}
		// A level change is written only for an unlocked companion and only up to MAX_CHARA_LEVEL.
		// mPrevLevel moves only on a write, so moving a locked companion's slider from 3 to 5
		// writes nothing now but writes 5 on the first frame after it is unlocked.
		if (!partnerSwitched && mData != null && mPrevLevel != level && level <= Constants.MAX_CHARA_LEVEL && mGame.mPlayer.IsCompanionUnlock(mData.index))
		{
			mPrevLevel = level;
			mGame.mPlayer.SetCompanionLevel(mData.index, level);
		}
		if (mData != null && resetPushed)
		{
			// Clears the companion's XP, then shows whatever level the player data reports
			// afterwards.
			mGame.mPlayer.ClearCompanionXP(mData.index);
			int companionLevel = mGame.mPlayer.GetCompanionLevel(mData.index);
			component = GameObject.Find("SelectPartnerLvl").GetComponent<DebugDialogParam>();
			component.SetValue(companionLevel);
		}
		if (unlockAllPushed)
		{
			for (int i = 0; i < mGame.mCompanionData.Count; i++)
			{
				CompanionData companionData = mGame.mCompanionData[i];
				if (!mGame.mPlayer.IsCompanionUnlock(companionData.index))
				{
					mGame.mPlayer.UnlockCompanion(companionData.index);
				}
			}
		}
		// Unlocks every locked companion and adds as many levels as Def.CompanionXPTable has
		// entries to each companion, locked or not; the two branches differ only in the unlock.
		if (unlockAllMaxPushed)
		{
			for (int j = 0; j < mGame.mCompanionData.Count; j++)
			{
				CompanionData companionData = mGame.mCompanionData[j];
				if (!mGame.mPlayer.IsCompanionUnlock(companionData.index))
				{
					mGame.mPlayer.UnlockCompanion(companionData.index);
					mGame.mPlayer.AddCompanionLevel(companionData.index, Def.CompanionXPTable.Length);
				}
				else
				{
					mGame.mPlayer.AddCompanionLevel(companionData.index, Def.CompanionXPTable.Length);
				}
			}
		}
		component = GameObject.Find("AllWallpaperUnlock").GetComponent<DebugDialogParam>();
		if (component.CheckPushed())
		{
			for (int k = 0; k < mGame.mVisualCollectionData.Count; k++)
			{
				for (int l = 0; l < mGame.mVisualCollectionData[k].piceIds.Length; l++)
				{
					// Unlocks, as accessories, every piece id of every visual collection entry.
					mGame.mPlayer.UnlockAccessory(mGame.mVisualCollectionData[k].piceIds[l]);
				}
			}
		}
		component = GameObject.Find("SelectEffect").GetComponent<DebugDialogParam>();
		// The effect slider picks a key by position in mEffectKeys; the row label and
		// mGame.dbgEffectKey both follow it.
		int effectIndex = (int)component.mParamValue;
		component.SetDesc(mEffectKeys[effectIndex]);
		mGame.dbgEffectKey = mEffectKeys[effectIndex];
		component = GameObject.Find("EffectInterval").GetComponent<DebugDialogParam>();
		mGame.dbgInterval = component.mParamValue;
		component = GameObject.Find("MakeCount").GetComponent<DebugDialogParam>();
		mGame.dbgMakeCount = (int)component.mParamValue;
		// Effects are parented to the PuzzleRoot object when one is active, else to mGame.mRoot.
		GameObject effectParent = GameObject.Find("PuzzleRoot");
		if (effectParent == null)
		{
			effectParent = mGame.mRoot.gameObject;
		}
		mGame.dbgParent = effectParent;
		component = GameObject.Find("EffectPlay").GetComponent<DebugDialogParam>();
		// The two PLAY rows call mGame.CreateInfinityEffects and CreateInfinityScoreEffects after
		// the dbg values above have been set on this frame.
		if (component.CheckPushed())
		{
			mGame.CreateInfinityEffects();
		}
		component = GameObject.Find("ScoreEffectPlay").GetComponent<DebugDialogParam>();
		if (component.CheckPushed())
		{
			mGame.CreateInfinityScoreEffects();
		}
	}

	/// <summary>
	/// Builds the PUZZLE page: six sliders for TILE_GENERATE_RATIO[0] to [5], each 0 to 100 in
	/// steps of 1, then toggles for color modify, auto play and repeat play and a time scale slider
	/// from 1 to 10 in steps of 0.5.
	/// </summary>
	private void OnEnter_Puzzle(DebugDialog self)
	{
		float y = 230f;
		float rowHeight = 70f;
		DebugDialogParam debugDialogParam = Util.CreateGameObject("Puzzle_00", mCurrentPageObject).AddComponent<DebugDialogParam>();
		debugDialogParam.Init(Localization.Get("Debug_Puzzle_Candy_00"), Def.TILE_GENERATE_RATIO[0], 1f, 0f, 100f);
		debugDialogParam.transform.localPosition = new Vector3(0f, y, 0f);
		y -= rowHeight;
		debugDialogParam = Util.CreateGameObject("Puzzle_01", mCurrentPageObject).AddComponent<DebugDialogParam>();
		debugDialogParam.Init(Localization.Get("Debug_Puzzle_Candy_01"), Def.TILE_GENERATE_RATIO[1], 1f, 0f, 100f);
		debugDialogParam.transform.localPosition = new Vector3(0f, y, 0f);
		y -= rowHeight;
		debugDialogParam = Util.CreateGameObject("Puzzle_02", mCurrentPageObject).AddComponent<DebugDialogParam>();
		debugDialogParam.Init(Localization.Get("Debug_Puzzle_Candy_02"), Def.TILE_GENERATE_RATIO[2], 1f, 0f, 100f);
		debugDialogParam.transform.localPosition = new Vector3(0f, y, 0f);
		y -= rowHeight;
		debugDialogParam = Util.CreateGameObject("Puzzle_03", mCurrentPageObject).AddComponent<DebugDialogParam>();
		debugDialogParam.Init(Localization.Get("Debug_Puzzle_Candy_03"), Def.TILE_GENERATE_RATIO[3], 1f, 0f, 100f);
		debugDialogParam.transform.localPosition = new Vector3(0f, y, 0f);
		y -= rowHeight;
		debugDialogParam = Util.CreateGameObject("Puzzle_04", mCurrentPageObject).AddComponent<DebugDialogParam>();
		debugDialogParam.Init(Localization.Get("Debug_Puzzle_Candy_04"), Def.TILE_GENERATE_RATIO[4], 1f, 0f, 100f);
		debugDialogParam.transform.localPosition = new Vector3(0f, y, 0f);
		y -= rowHeight;
		debugDialogParam = Util.CreateGameObject("Puzzle_05", mCurrentPageObject).AddComponent<DebugDialogParam>();
		debugDialogParam.Init(Localization.Get("Debug_Puzzle_Candy_05"), Def.TILE_GENERATE_RATIO[5], 1f, 0f, 100f);
		debugDialogParam.transform.localPosition = new Vector3(0f, y, 0f);
		y -= rowHeight;
		debugDialogParam = Util.CreateGameObject("Puzzle_ColorModify", mCurrentPageObject).AddComponent<DebugDialogParam>();
		debugDialogParam.Init(Localization.Get("Debug_Puzzle_ColorModify"), mGame.mDebugColorModifyMode);
		debugDialogParam.transform.localPosition = new Vector3(0f, y, 0f);
		y -= rowHeight;
		debugDialogParam = Util.CreateGameObject("Puzzle_TimeScale", mCurrentPageObject).AddComponent<DebugDialogParam>();
		debugDialogParam.Init(Localization.Get("Debug_Puzzle_TimeScale"), Time.timeScale, 0.5f, 1f, 10f);
		debugDialogParam.transform.localPosition = new Vector3(0f, y, 0f);
		y -= rowHeight;
		debugDialogParam = Util.CreateGameObject("Puzzle_AutoPlayMode", mCurrentPageObject).AddComponent<DebugDialogParam>();
		debugDialogParam.Init(Localization.Get("Debug_Puzzle_AutoPlayMode"), mGame.mDebugAutoPlayMode);
		debugDialogParam.transform.localPosition = new Vector3(0f, y, 0f);
		y -= rowHeight;
		debugDialogParam = Util.CreateGameObject("Puzzle_RepeatPlayMode", mCurrentPageObject).AddComponent<DebugDialogParam>();
		debugDialogParam.Init(Localization.Get("Debug_Puzzle_RepeatPlayMode"), mGame.mDebugRepeatPlayMode);
		debugDialogParam.transform.localPosition = new Vector3(0f, y, 0f);
		y -= rowHeight;
	}

	private void OnLeave_Puzzle(DebugDialog self)
	{
		mBaseState.Change(BASE_STATE.MAIN);
	}

	/// <summary>
	/// Copies all rows back each frame. Ratios are cast to int, which drops fractions;
	/// Time.timeScale stays at the slider value after the page or dialog is gone, since nothing
	/// here sets it back.
	/// </summary>
	private void OnUpdate_Puzzle(DebugDialog self)
	{
		DebugDialogParam component = GameObject.Find("Puzzle_00").GetComponent<DebugDialogParam>();
		Def.TILE_GENERATE_RATIO[0] = (int)component.mParamValue;
		component = GameObject.Find("Puzzle_01").GetComponent<DebugDialogParam>();
		Def.TILE_GENERATE_RATIO[1] = (int)component.mParamValue;
		component = GameObject.Find("Puzzle_02").GetComponent<DebugDialogParam>();
		Def.TILE_GENERATE_RATIO[2] = (int)component.mParamValue;
		component = GameObject.Find("Puzzle_03").GetComponent<DebugDialogParam>();
		Def.TILE_GENERATE_RATIO[3] = (int)component.mParamValue;
		component = GameObject.Find("Puzzle_04").GetComponent<DebugDialogParam>();
		Def.TILE_GENERATE_RATIO[4] = (int)component.mParamValue;
		component = GameObject.Find("Puzzle_05").GetComponent<DebugDialogParam>();
		Def.TILE_GENERATE_RATIO[5] = (int)component.mParamValue;
		component = GameObject.Find("Puzzle_ColorModify").GetComponent<DebugDialogParam>();
		mGame.mDebugColorModifyMode = component.mToggle;
		component = GameObject.Find("Puzzle_TimeScale").GetComponent<DebugDialogParam>();
		Time.timeScale = component.mParamValue;
		component = GameObject.Find("Puzzle_AutoPlayMode").GetComponent<DebugDialogParam>();
		mGame.mDebugAutoPlayMode = component.mToggle;
		component = GameObject.Find("Puzzle_RepeatPlayMode").GetComponent<DebugDialogParam>();
		mGame.mDebugRepeatPlayMode = component.mToggle;
	}

	/// <summary>
	/// Builds the PUZZLE_B page. The three score rows get the score as value and both limits with a
	/// step of 0, so they show the current stage's bronze, silver and gold scores and cannot move;
	/// with no current stage all three show 0. The Moves row exists only if a PuzzleManager object
	/// was found.
	/// </summary>
	private void OnEnter_PuzzleB(DebugDialog self)
	{
		DebugDialogParam debugDialogParam;
		float y = 230f;
		float rowHeight = 64f;
		GameObject gameObject = GameObject.Find("PuzzleManager");
		PuzzleManager puzzleManager = null;
		if (gameObject != null)
		{
			puzzleManager = gameObject.GetComponent<PuzzleManager>();
		}
		int bronzeScore = 0;
		int silverScore = 0;
		int goldScore = 0;
		if (mGame.mCurrentStage != null)
		{
			bronzeScore = mGame.mCurrentStage.BronzeScore;
			silverScore = mGame.mCurrentStage.SilverScore;
			goldScore = mGame.mCurrentStage.GoldScore;
		}
		debugDialogParam = Util.CreateGameObject("BronzeScore", mCurrentPageObject).AddComponent<DebugDialogParam>();
		debugDialogParam.Init(Localization.Get("Debug_BronzeScore"), bronzeScore, 0f, bronzeScore, bronzeScore);
		debugDialogParam.transform.localPosition = new Vector3(0f, y, 0f);
		y -= rowHeight;
		debugDialogParam = Util.CreateGameObject("SliverScore", mCurrentPageObject).AddComponent<DebugDialogParam>();
		debugDialogParam.Init(Localization.Get("Debug_SliverScore"), silverScore, 0f, silverScore, silverScore);
		debugDialogParam.transform.localPosition = new Vector3(0f, y, 0f);
		y -= rowHeight;
		debugDialogParam = Util.CreateGameObject("GoldScore", mCurrentPageObject).AddComponent<DebugDialogParam>();
		debugDialogParam.Init(Localization.Get("Debug_GoldScore"), goldScore, 0f, goldScore, goldScore);
		debugDialogParam.transform.localPosition = new Vector3(0f, y, 0f);
		y -= rowHeight;
		debugDialogParam = Util.CreateGameObject("DebugStar1", mCurrentPageObject).AddComponent<DebugDialogParam>();
		debugDialogParam.Init(Localization.Get("Debug_Star1"), 0f);
		debugDialogParam.transform.localPosition = new Vector3(0f, y, 0f);
		y -= rowHeight;
		debugDialogParam = Util.CreateGameObject("DebugStar2", mCurrentPageObject).AddComponent<DebugDialogParam>();
		debugDialogParam.Init(Localization.Get("Debug_Star2"), 0f);
		debugDialogParam.transform.localPosition = new Vector3(0f, y, 0f);
		y -= rowHeight;
		debugDialogParam = Util.CreateGameObject("DebugStar3", mCurrentPageObject).AddComponent<DebugDialogParam>();
		debugDialogParam.Init(Localization.Get("Debug_Star3"), 0f);
		debugDialogParam.transform.localPosition = new Vector3(0f, y, 0f);
		y -= rowHeight;
		debugDialogParam = Util.CreateGameObject("DebugSkillCharge", mCurrentPageObject).AddComponent<DebugDialogParam>();
		debugDialogParam.Init(Localization.Get("Debug_SkillCharge"), 0f);
		debugDialogParam.transform.localPosition = new Vector3(0f, y, 0f);
		y -= rowHeight;
		debugDialogParam = Util.CreateGameObject("DebugForceWin", mCurrentPageObject).AddComponent<DebugDialogParam>();
		debugDialogParam.Init(Localization.Get("Debug_ForceWin"), 0f);
		debugDialogParam.transform.localPosition = new Vector3(0f, y, 0f);
		y -= rowHeight;
		debugDialogParam = Util.CreateGameObject("DebugForceLose", mCurrentPageObject).AddComponent<DebugDialogParam>();
		debugDialogParam.Init(Localization.Get("Debug_ForceLose"), 0f);
		debugDialogParam.transform.localPosition = new Vector3(0f, y, 0f);
		y -= rowHeight;
		if (puzzleManager != null)
		{
			debugDialogParam = Util.CreateGameObject("DebugForceMoves", mCurrentPageObject).AddComponent<DebugDialogParam>();
			debugDialogParam.Init("Moves", puzzleManager.mMoves, 1f, 0f, 99f);
			debugDialogParam.transform.localPosition = new Vector3(0f, y, 0f);
			y -= rowHeight;
		}
	}

	private void OnLeave_PuzzleB(DebugDialog self)
	{
		mBaseState.Change(BASE_STATE.MAIN);
	}

	/// <summary>
	/// Runs each frame in MAIN. mDebugForceScore is reset to -1 every frame and set only on a frame
	/// a star button reports a press; if several report at once the later check wins, so Star3
	/// overrides Star2 and Star1.
	/// </summary>
	private void OnUpdate_PuzzleB(DebugDialog self)
	{
		GameObject gameObject = GameObject.Find("PuzzleManager");
		PuzzleManager puzzleManager = null;
		if (gameObject != null)
		{
			puzzleManager = gameObject.GetComponent<PuzzleManager>();
		}
		mGame.mDebugForceScore = -1;
		DebugDialogParam debugDialogParam = GameObject.Find("DebugStar1").GetComponent<DebugDialogParam>();
		if (debugDialogParam.CheckPushed() && mGame.mCurrentStage != null)
		{
			mGame.mDebugForceScore = mGame.mCurrentStage.BronzeScore;
		}
		debugDialogParam = GameObject.Find("DebugStar2").GetComponent<DebugDialogParam>();
		if (debugDialogParam.CheckPushed() && mGame.mCurrentStage != null)
		{
			mGame.mDebugForceScore = mGame.mCurrentStage.SilverScore;
		}
		debugDialogParam = GameObject.Find("DebugStar3").GetComponent<DebugDialogParam>();
		if (debugDialogParam.CheckPushed() && mGame.mCurrentStage != null)
		{
			mGame.mDebugForceScore = mGame.mCurrentStage.GoldScore;
		}
		// The skill charge, force win and force lose flags are true only on the frame their button
		// reports a press and false on every other frame.
		debugDialogParam = GameObject.Find("DebugSkillCharge").GetComponent<DebugDialogParam>();
		if (debugDialogParam.CheckPushed())
		{
			mGame.mDebugSkillCharge = true;
		}
		else
		{
			mGame.mDebugSkillCharge = false;
		}
		debugDialogParam = GameObject.Find("DebugForceWin").GetComponent<DebugDialogParam>();
		if (debugDialogParam.CheckPushed())
		{
			mGame.mDebugForceWin = true;
		}
		else
		{
			mGame.mDebugForceWin = false;
		}
		debugDialogParam = GameObject.Find("DebugForceLose").GetComponent<DebugDialogParam>();
		if (debugDialogParam.CheckPushed())
		{
			mGame.mDebugForceLose = true;
		}
		else
		{
			mGame.mDebugForceLose = false;
		}
		// With a PuzzleManager active, its move count follows the Moves slider, 0 to 99, every
		// frame.
		if (puzzleManager != null)
		{
			debugDialogParam = GameObject.Find("DebugForceMoves").GetComponent<DebugDialogParam>();
			puzzleManager.mMoves = (int)debugDialogParam.mParamValue;
		}
	}

	/// <summary>
	/// Builds the SNS page: four action buttons, a one-row gap, then rows for clipboard, rotation
	/// and MAC address. SET CLIPBOARD opens at the static count so it keeps its number across page
	/// switches, and mSNS_Busy is cleared on entry.
	/// </summary>
	private void OnEnter_SNS(DebugDialog self)
	{
		float y = 230f;
		float rowHeight = 70f;
		DebugDialogParam debugDialogParam = Util.CreateGameObject("POST", mCurrentPageObject).AddComponent<DebugDialogParam>();
		debugDialogParam.Init("Post", 0f);
		debugDialogParam.transform.localPosition = new Vector3(0f, y, 0f);
		y -= rowHeight;
		debugDialogParam = Util.CreateGameObject("INVITE", mCurrentPageObject).AddComponent<DebugDialogParam>();
		debugDialogParam.Init("Invite", 0f);
		debugDialogParam.transform.localPosition = new Vector3(0f, y, 0f);
		y -= rowHeight;
		debugDialogParam = Util.CreateGameObject("SCREEN_SHOT", mCurrentPageObject).AddComponent<DebugDialogParam>();
		debugDialogParam.Init("ScreenShot", 0f);
		debugDialogParam.transform.localPosition = new Vector3(0f, y, 0f);
		y -= rowHeight;
		debugDialogParam = Util.CreateGameObject("SCREEN_SHOT_TO_ALBUM", mCurrentPageObject).AddComponent<DebugDialogParam>();
		debugDialogParam.Init("ScreenShot(ALBUM)", 0f);
		debugDialogParam.transform.localPosition = new Vector3(0f, y, 0f);
		y -= rowHeight;
		y -= rowHeight;
		debugDialogParam = Util.CreateGameObject("SET_CLIPBOARD", mCurrentPageObject).AddComponent<DebugDialogParam>();
		debugDialogParam.Init("SET CLIPBOARD", mSNS_ClipboardCount);
		debugDialogParam.transform.localPosition = new Vector3(0f, y, 0f);
		y -= rowHeight;
		debugDialogParam = Util.CreateGameObject("GET_CLIPBOARD", mCurrentPageObject).AddComponent<DebugDialogParam>();
		debugDialogParam.Init("GET_CLIPBOARD", 0f);
		debugDialogParam.transform.localPosition = new Vector3(0f, y, 0f);
		y -= rowHeight;
		debugDialogParam = Util.CreateGameObject("ROTATION", mCurrentPageObject).AddComponent<DebugDialogParam>();
		bool flag = JALTAROUnity.isAvailableRotation();
		JALTAROLog.I("isAvailableRotation = " + flag);
		// The rotation row shows 1 when JALTAROUnity.isAvailableRotation returns true, else 0.
		debugDialogParam.Init("ROTATION", (!flag) ? 0 : 1);
		debugDialogParam.transform.localPosition = new Vector3(0f, y, 0f);
		y -= rowHeight;
		debugDialogParam = Util.CreateGameObject("MACADDRESS", mCurrentPageObject).AddComponent<DebugDialogParam>();
		debugDialogParam.Init("MACADDRESS", 0f);
		debugDialogParam.transform.localPosition = new Vector3(0f, y, 0f);
		y -= rowHeight;
		mSNS_Busy = false;
	}

	/// <summary>
	/// Clears the busy flag, asks every open SNS dialog to close and returns mBaseState to MAIN,
	/// all before SetPage destroys the page object.
	/// </summary>
	private void OnLeave_SNS(DebugDialog self)
	{
		mSNS_Busy = false;
		if (mSNS_ConfirmDialog != null)
		{
			mSNS_ConfirmDialog.Close();
		}
		if (mSNS_PostDialog != null)
		{
			mSNS_PostDialog.Close();
		}
		if (mSNS_InviteDialog != null)
		{
			mSNS_InviteDialog.Close();
		}
		if (mSNS_ScreenShotDialog != null)
		{
			mSNS_ScreenShotDialog.Close();
		}
		mBaseState.Change(BASE_STATE.MAIN);
	}

	/// <summary>
	/// Shows a generic network error and moves mBaseState to WAIT; ignored while another SNS
	/// confirm dialog is up, so at most one is shown at once.
	/// </summary>
	private void SNS_ShowErrorDialog(int error)
	{
		if (mSNS_ConfirmDialog == null)
		{
			mSNS_ConfirmDialog = Util.CreateGameObject("ConfirmDialog", base.gameObject).AddComponent<ConfirmDialog>();
			mSNS_ConfirmDialog.Init(Localization.Get("Network_Error_Title"), Localization.Get("Network_Error_Desc"), ConfirmDialog.CONFIRM_DIALOG_STYLE.CLOSE_ONLY);
			mSNS_ConfirmDialog.SetClosedCallback(SNS_OnConfirmDialogClosed);
			mSNS_ConfirmDialog.SetBaseDepth(70);
			mBaseState.Change(BASE_STATE.WAIT);
		}
	}

	/// <summary>
	/// Shows any text, such as clipboard contents or the MAC address, with the same one-at-a-time
	/// rule and close handler as the error dialog.
	/// </summary>
	private void SNS_ShowMessageDialog(string text)
	{
		if (mSNS_ConfirmDialog == null)
		{
			mSNS_ConfirmDialog = Util.CreateGameObject("ConfirmDialog", base.gameObject).AddComponent<ConfirmDialog>();
			mSNS_ConfirmDialog.Init("message", text, ConfirmDialog.CONFIRM_DIALOG_STYLE.CLOSE_ONLY);
			mSNS_ConfirmDialog.SetClosedCallback(SNS_OnConfirmDialogClosed);
			mSNS_ConfirmDialog.SetBaseDepth(70);
			mBaseState.Change(BASE_STATE.WAIT);
		}
	}

	/// <summary>
	/// Close handler for both message dialogs: clears the field and returns mBaseState to MAIN.
	/// </summary>
	private void SNS_OnConfirmDialogClosed(ConfirmDialog.SELECT_ITEM item)
	{
		mSNS_ConfirmDialog = null;
		mBaseState.Change(BASE_STATE.MAIN);
	}

	private bool SNS_IsBusy
	{
		get
		{
			return mSNS_Busy == true;
		}
	}

	/// <summary>
	/// Close handler for the post dialog: destroys its object, clears the field and the busy flag
	/// and returns mBaseState to MAIN. The invite and screenshot handlers below do the same for
	/// their dialogs.
	/// </summary>
	private void SNS_OnPostDialogClosed()
	{
		UnityEngine.Object.Destroy(mSNS_PostDialog.gameObject);
		mSNS_PostDialog = null;
		mSNS_Busy = false;
		mBaseState.Change(BASE_STATE.MAIN);
	}

	private void SNS_OnInviteDialogClosed()
	{
		UnityEngine.Object.Destroy(mSNS_InviteDialog.gameObject);
		mSNS_InviteDialog = null;
		mSNS_Busy = false;
		mBaseState.Change(BASE_STATE.MAIN);
	}

	private void SNS_OnScreenShotDialogClosed()
	{
		UnityEngine.Object.Destroy(mSNS_ScreenShotDialog.gameObject);
		mSNS_ScreenShotDialog = null;
		mSNS_Busy = false;
		mBaseState.Change(BASE_STATE.MAIN);
	}

	/// <summary>
	/// Runs each frame in MAIN. Post, invite and both screenshot buttons are gated by mSNS_Busy, so
	/// only the first of them pressed starts; the clipboard, rotation and MAC rows are not gated.
	/// </summary>
	private void OnUpdate_SNS(DebugDialog self)
	{
		DebugDialogParam debugDialogParam = GameObject.Find("POST").GetComponent<DebugDialogParam>();
		if (!SNS_IsBusy && debugDialogParam.CheckPushed())
		{
			// The post and invite dialogs are children of the page object, so switching page
			// destroys them with it.
			mSNS_PostDialog = Util.CreateGameObject("PostDialog", mCurrentPageObject).AddComponent<PostDialog>();
			mSNS_PostDialog.SetClosedCallback(SNS_OnPostDialogClosed);
			mSNS_Busy = true;
		}
		debugDialogParam = GameObject.Find("INVITE").GetComponent<DebugDialogParam>();
		if (!SNS_IsBusy && debugDialogParam.CheckPushed())
		{
			mSNS_InviteDialog = Util.CreateGameObject("InviteDialog", mCurrentPageObject).AddComponent<InviteDialog>();
			mSNS_InviteDialog.SetClosedCallback(SNS_OnInviteDialogClosed);
			mSNS_Busy = true;
		}
		debugDialogParam = GameObject.Find("SCREEN_SHOT").GetComponent<DebugDialogParam>();
		if (!SNS_IsBusy && debugDialogParam.CheckPushed())
		{
			// Busy is set before OnScreenShotPushed, which clears it again if mBaseState is not
			// MAIN.
			mSNS_Busy = true;
			OnScreenShotPushed(false);
		}
		debugDialogParam = GameObject.Find("SCREEN_SHOT_TO_ALBUM").GetComponent<DebugDialogParam>();
		if (!SNS_IsBusy && debugDialogParam.CheckPushed())
		{
			mSNS_Busy = true;
			OnScreenShotPushed(true);
		}
		debugDialogParam = GameObject.Find("SET_CLIPBOARD").GetComponent<DebugDialogParam>();
		if (debugDialogParam.CheckPushed())
		{
			// Each press raises the static count and copies a test string that carries it; e.g.
			// the third press copies text containing #3 and shows 3 on the row.
			mSNS_ClipboardCount++;
			string text = string.Format("copy_to_clipboard_#{0}_string_for_my_test", mSNS_ClipboardCount);
			JALTAROUnity.setClipboardText(text);
			debugDialogParam.SetValue(mSNS_ClipboardCount);
		}
		debugDialogParam = GameObject.Find("GET_CLIPBOARD").GetComponent<DebugDialogParam>();
		if (debugDialogParam.CheckPushed())
		{
			string clipboardText = JALTAROUnity.getClipboardText();
			SNS_ShowMessageDialog(clipboardText);
			// Shows the clipboard text in a message dialog, then sets the row back to 0.
			debugDialogParam.SetValue(0f);
		}
		debugDialogParam = GameObject.Find("ROTATION").GetComponent<DebugDialogParam>();
		if (debugDialogParam.CheckPushed())
		{
			bool flag = JALTAROUnity.isAvailableRotation();
			JALTAROLog.I("isAvailableRotation = " + flag);
			debugDialogParam.SetValue((!flag) ? 0 : 1);
		}
		debugDialogParam = GameObject.Find("MACADDRESS").GetComponent<DebugDialogParam>();
		if (debugDialogParam.CheckPushed())
		{
			string macAddress = JALTAROUnity.getMacAddress();
			SNS_ShowMessageDialog("MAC ADDRESS:\n" + macAddress);
		}
	}

	/// <summary>
	/// Starts a screenshot only while mBaseState is MAIN, moving it to WAIT until a screenshot or
	/// error dialog closes; otherwise it clears the busy flag set by the caller and does nothing.
	/// </summary>
	public void OnScreenShotPushed(bool saveToAlbum)
	{
		if (mBaseState.GetStatus() != BASE_STATE.MAIN)
		{
			mSNS_Busy = false;
			return;
		}
		mBaseState.Reset(BASE_STATE.WAIT);
		mSNS_Busy = true;
		StartCoroutine(TakeScreenShot(saveToAlbum));
	}

	/// <summary>
	/// Picks a free file name in the ss folder under the temp path, captures the screen into it,
	/// then either opens a ScreenShotDialog for it or hands it to the photo album. Each failure
	/// shows an error dialog whose close handler clears busy and returns mBaseState to MAIN.
	/// </summary>
	public IEnumerator TakeScreenShot(bool saveToAlbum)
	{
		int seqNo = 0;
		string tmpPath = null;
		do
		{
			// Names combine the local time to the second and a two-digit sequence, 00, 01 and so
			// on; a new name is tried, one per frame, while the last one exists.
			string fname = string.Format("ScreenShot_{0}_{1}.png", DateTime.Now.ToString("yyyyMMddHHmmss"), seqNo.ToString("00"));
			tmpPath = Path.Combine(Path.Combine(JALTAROUnity.getTempPath(), "ss"), fname);
			seqNo++;
			yield return 0;
		}
		while (System.IO.File.Exists(tmpPath) && seqNo < 100);
		mGame.PlaySe("SE_CAMERA_SHUTTER", -1);
		JALTAROLog.I("TakeScreenShot: " + tmpPath);
		if (string.IsNullOrEmpty(tmpPath) || System.IO.File.Exists(tmpPath))
		{
			mSNS_ConfirmDialog = Util.CreateGameObject("ConfirmDialog", base.gameObject).AddComponent<ConfirmDialog>();
			string message = string.Format(Localization.Get("ScreenShot_Error_Desc"));
			mSNS_ConfirmDialog.Init(Localization.Get("ScreenShot_Error_Title"), message, ConfirmDialog.CONFIRM_DIALOG_STYLE.OK_ONLY);
			mSNS_ConfirmDialog.SetClosedCallback(SNS_OnScreenShotErrorDialogClosed);
			mSNS_ConfirmDialog.SetBaseDepth(mBaseDepth + 100);
			yield break;
		}
		// Waits for the capture coroutine to finish; whether the file exists afterwards is the
		// only success test.
		yield return StartCoroutine(CaptureScreenShot(tmpPath));
		if (!System.IO.File.Exists(tmpPath))
		{
			JALTAROLog.W("TakeScreenShot failed to take a screen shot: " + tmpPath);
			mSNS_ConfirmDialog = Util.CreateGameObject("ConfirmDialog", base.gameObject).AddComponent<ConfirmDialog>();
			string message2 = string.Format(Localization.Get("ScreenShot_Error_Desc"));
			mSNS_ConfirmDialog.Init(Localization.Get("ScreenShot_Error_Title"), message2, ConfirmDialog.CONFIRM_DIALOG_STYLE.OK_ONLY);
			mSNS_ConfirmDialog.SetClosedCallback(SNS_OnScreenShotErrorDialogClosed);
			mSNS_ConfirmDialog.SetBaseDepth(mBaseDepth + 100);
			yield break;
		}
		if (saveToAlbum)
		{
			// The album write runs asynchronously and reports back by calling the method named
			// SNS_OnWriteToPhotoAlbum on this object, so that string must match the method's name.
			// A false return means it did not start, and the error is shown at once.
			if (!JALTAROUnity.writeToPhotoAlbumAsync(tmpPath, base.gameObject, "SNS_OnWriteToPhotoAlbum"))
			{
				mSNS_ConfirmDialog = Util.CreateGameObject("ConfirmDialog", base.gameObject).AddComponent<ConfirmDialog>();
				string message3 = string.Format(Localization.Get("ScreenShot_Error_Desc"));
				mSNS_ConfirmDialog.Init(Localization.Get("ScreenShot_Error_Title"), message3, ConfirmDialog.CONFIRM_DIALOG_STYLE.OK_ONLY);
				mSNS_ConfirmDialog.SetClosedCallback(SNS_OnScreenShotErrorDialogClosed);
				mSNS_ConfirmDialog.SetBaseDepth(mBaseDepth + 100);
			}
		}
		else
		{
			// Without the album option the image path goes to a ScreenShotDialog drawn 70 above
			// the dialog's base depth; its close handler clears busy and returns mBaseState to
			// MAIN.
			mSNS_ScreenShotDialog = Util.CreateGameObject("ScreenShotDialog", base.gameObject).AddComponent<ScreenShotDialog>();
			mSNS_ScreenShotDialog.Path = tmpPath;
			mSNS_ScreenShotDialog.SetClosedCallback(SNS_OnScreenShotDialogClosed);
			mSNS_ScreenShotDialog.SetBaseDepth(mBaseDepth + 70);
		}
	}

	/// <summary>
	/// Album write callback: shows the error dialog with the text passed in added under the
	/// standard message.
	/// </summary>
	private void SNS_OnWriteToPhotoAlbum(string error)
	{
		mSNS_ConfirmDialog = Util.CreateGameObject("ConfirmDialog", base.gameObject).AddComponent<ConfirmDialog>();
		string message = string.Format("{0}\n{1}", Localization.Get("ScreenShot_Error_Desc"), "OnWriteToPhotoAlbum: " + error);
		mSNS_ConfirmDialog.Init(Localization.Get("ScreenShot_Error_Title"), message, ConfirmDialog.CONFIRM_DIALOG_STYLE.OK_ONLY);
		mSNS_ConfirmDialog.SetClosedCallback(SNS_OnScreenShotErrorDialogClosed);
		mSNS_ConfirmDialog.SetBaseDepth(mBaseDepth + 100);
	}

	/// <summary>
	/// Waits for the end of the frame, after rendering, so ReadPixels copies a finished frame;
	/// grabs the whole screen into an RGB24 texture without mipmaps, encodes it as PNG a frame
	/// later and writes the bytes to path.
	/// </summary>
	private IEnumerator CaptureScreenShot(string path)
	{
		yield return new WaitForEndOfFrame();
		int width = Screen.width;
		int height = Screen.height;
		Texture2D tex = new Texture2D(width, height, TextureFormat.RGB24, false);
		tex.ReadPixels(new Rect(0f, 0f, width, height), 0, 0);
		tex.Apply();
		yield return 0;
		byte[] screenshot = tex.EncodeToPNG();
		// The texture is destroyed as soon as the PNG bytes exist, since only the bytes are
		// written out.
		Destroy(tex);
		// The using block disposes the writer after the flush, so the file is closed before
		// TakeScreenShot checks that it exists.
		using (JALTAROBinaryWriter _data = new JALTAROFileBinaryWriter(path, Encoding.UTF8, false, true))
		{
			JALTAROLog.I("CaptureScreenShot: " + _data.Path + "   len=" + screenshot.Length);
			_data.WriteRaw(screenshot, 0, screenshot.Length);
			_data.Flush();
		}
		JALTAROLog.I("CaptureScreenShot: File.Exists=" + File.Exists(path));
	}

	private void SNS_OnScreenShotErrorDialogClosed(ConfirmDialog.SELECT_ITEM item)
	{
		mSNS_ConfirmDialog = null;
		mSNS_Busy = false;
		mBaseState.Change(BASE_STATE.MAIN);
	}

	/// <summary>
	/// Builds the SERVER page: ten polling interval sliders read from GameMain, each 0 to 10080 in
	/// steps of 1, and three clear buttons.
	/// </summary>
	private void OnEnter_Server(DebugDialog self)
	{
		float y = 230f;
		float rowHeight = 60f;
		float minFreq = 0f;
		float maxFreq = 10080f;
		DebugDialogParam debugDialogParam = Util.CreateGameObject("GET_GAME_INFO_FREQ", mCurrentPageObject).AddComponent<DebugDialogParam>();
		debugDialogParam.Init(Localization.Get("Debug_GET_GAME_INFO_FREQ"), GameMain.GET_GAME_INFO_FREQ, 1f, minFreq, maxFreq);
		debugDialogParam.transform.localPosition = new Vector3(0f, y, 0f);
		y -= rowHeight;
		debugDialogParam = Util.CreateGameObject("GET_SUPPORT_FREQ", mCurrentPageObject).AddComponent<DebugDialogParam>();
		debugDialogParam.Init(Localization.Get("Debug_GET_SUPPORT_FREQ"), GameMain.GET_SUPPORT_FREQ, 1f, minFreq, maxFreq);
		debugDialogParam.transform.localPosition = new Vector3(0f, y, 0f);
		y -= rowHeight;
		debugDialogParam = Util.CreateGameObject("GET_SUPPORTPURCHASE_FREQ", mCurrentPageObject).AddComponent<DebugDialogParam>();
		debugDialogParam.Init(Localization.Get("Debug_GET_SUPPORTPURCHASE_FREQ"), GameMain.GET_SUPPORTPURCHASE_FREQ, 1f, minFreq, maxFreq);
		debugDialogParam.transform.localPosition = new Vector3(0f, y, 0f);
		y -= rowHeight;
		debugDialogParam = Util.CreateGameObject("GET_GIFT_FREQ", mCurrentPageObject).AddComponent<DebugDialogParam>();
		debugDialogParam.Init(Localization.Get("Debug_GET_GIFT_FREQ"), GameMain.GET_GIFT_FREQ, 1f, minFreq, maxFreq);
		debugDialogParam.transform.localPosition = new Vector3(0f, y, 0f);
		y -= rowHeight;
		debugDialogParam = Util.CreateGameObject("GET_APPLY_FREQ", mCurrentPageObject).AddComponent<DebugDialogParam>();
		debugDialogParam.Init(Localization.Get("Debug_GET_APPLY_FREQ"), GameMain.GET_APPLY_FREQ, 1f, minFreq, maxFreq);
		debugDialogParam.transform.localPosition = new Vector3(0f, y, 0f);
		y -= rowHeight;
		debugDialogParam = Util.CreateGameObject("GET_FRIEND_FREQ", mCurrentPageObject).AddComponent<DebugDialogParam>();
		debugDialogParam.Init(Localization.Get("Debug_GET_FRIEND_FREQ"), GameMain.GET_FRIEND_FREQ, 1f, minFreq, maxFreq);
		debugDialogParam.transform.localPosition = new Vector3(0f, y, 0f);
		y -= rowHeight;
		debugDialogParam = Util.CreateGameObject("GET_SOCIAL_FREQ", mCurrentPageObject).AddComponent<DebugDialogParam>();
		debugDialogParam.Init(Localization.Get("Debug_GET_SOCIAL_FREQ"), GameMain.GET_SOCIAL_FREQ, 1f, minFreq, maxFreq);
		debugDialogParam.transform.localPosition = new Vector3(0f, y, 0f);
		y -= rowHeight;
		debugDialogParam = Util.CreateGameObject("GET_FRIEND_ICON_FREQ", mCurrentPageObject).AddComponent<DebugDialogParam>();
		debugDialogParam.Init(Localization.Get("Debug_GET_FRIEND_ICON_FREQ"), GameMain.GET_FRIEND_ICON_FREQ, 1f, minFreq, maxFreq);
		debugDialogParam.transform.localPosition = new Vector3(0f, y, 0f);
		y -= rowHeight;
		debugDialogParam = Util.CreateGameObject("GET_ONE_ICON_FREQ", mCurrentPageObject).AddComponent<DebugDialogParam>();
		debugDialogParam.Init(Localization.Get("Debug_GET_ONE_ICON_FREQ"), GameMain.GET_ONE_ICON_FREQ, 1f, minFreq, maxFreq);
		debugDialogParam.transform.localPosition = new Vector3(0f, y, 0f);
		y -= rowHeight;
		debugDialogParam = Util.CreateGameObject("GET_RANDOMUSER_FREQ", mCurrentPageObject).AddComponent<DebugDialogParam>();
		debugDialogParam.Init(Localization.Get("Debug_GET_RANDOMUSER_FREQ"), GameMain.GET_RANDOMUSER_FREQ, 1f, minFreq, maxFreq);
		debugDialogParam.transform.localPosition = new Vector3(0f, y, 0f);
		y -= rowHeight;
		debugDialogParam = Util.CreateGameObject("ClearCache", mCurrentPageObject).AddComponent<DebugDialogParam>();
		debugDialogParam.Init(Localization.Get("Debug_ClearCache"), 0f);
		debugDialogParam.transform.localPosition = new Vector3(0f, y, 0f);
		y -= rowHeight;
		debugDialogParam = Util.CreateGameObject("ClearSNS", mCurrentPageObject).AddComponent<DebugDialogParam>();
		debugDialogParam.Init(Localization.Get("Debug_ClearSNS"), 0f);
		debugDialogParam.transform.localPosition = new Vector3(0f, y, 0f);
		y -= rowHeight;
		debugDialogParam = Util.CreateGameObject("ClearApply", mCurrentPageObject).AddComponent<DebugDialogParam>();
		debugDialogParam.Init(Localization.Get("Debug_ClearApply"), 0f);
		debugDialogParam.transform.localPosition = new Vector3(0f, y, 0f);
		y -= rowHeight;
	}

	private void OnLeave_Server(DebugDialog self)
	{
	}

	/// <summary>
	/// Copies every interval slider into GameMain each frame, changed or not, so the values stay
	/// set after the page is left.
	/// </summary>
	private void OnUpdate_Server(DebugDialog self)
	{
		DebugDialogParam component = GameObject.Find("GET_GAME_INFO_FREQ").GetComponent<DebugDialogParam>();
		GameMain.GET_GAME_INFO_FREQ = (int)component.mParamValue;
		component = GameObject.Find("GET_SUPPORT_FREQ").GetComponent<DebugDialogParam>();
		GameMain.GET_SUPPORT_FREQ = (int)component.mParamValue;
		component = GameObject.Find("GET_GIFT_FREQ").GetComponent<DebugDialogParam>();
		GameMain.GET_GIFT_FREQ = (int)component.mParamValue;
		component = GameObject.Find("GET_APPLY_FREQ").GetComponent<DebugDialogParam>();
		GameMain.GET_APPLY_FREQ = (int)component.mParamValue;
		component = GameObject.Find("GET_FRIEND_FREQ").GetComponent<DebugDialogParam>();
		GameMain.GET_FRIEND_FREQ = (int)component.mParamValue;
		component = GameObject.Find("GET_SOCIAL_FREQ").GetComponent<DebugDialogParam>();
		GameMain.GET_SOCIAL_FREQ = (int)component.mParamValue;
		component = GameObject.Find("GET_FRIEND_ICON_FREQ").GetComponent<DebugDialogParam>();
		GameMain.GET_FRIEND_ICON_FREQ = (int)component.mParamValue;
		component = GameObject.Find("GET_ONE_ICON_FREQ").GetComponent<DebugDialogParam>();
		GameMain.GET_ONE_ICON_FREQ = (int)component.mParamValue;
		component = GameObject.Find("GET_RANDOMUSER_FREQ").GetComponent<DebugDialogParam>();
		GameMain.GET_RANDOMUSER_FREQ = (int)component.mParamValue;
		component = GameObject.Find("GET_SUPPORTPURCHASE_FREQ").GetComponent<DebugDialogParam>();
		GameMain.GET_SUPPORTPURCHASE_FREQ = (int)component.mParamValue;
		component = GameObject.Find("ClearCache").GetComponent<DebugDialogParam>();
		if (component.CheckPushed())
		{
			// Clears the cached stage data and logs that it did.
			SMStageData.ClearCache();
			JALTAROLog.I("Stage Data Clear Cache!!");
		}
		component = GameObject.Find("ClearSNS").GetComponent<DebugDialogParam>();
		if (component.CheckPushed())
		{
			// Clears data of the SNS.Facebook handler; the callback only logs.
			BIJSNS bIJSNS = SocialManager.Instance[SNS.Facebook];
			bIJSNS.ClearData(delegate(BIJSNS.Response res, object userdata)
			{
				JALTAROLog.I("SNS Data Clear Cache!!");
			}, null);
		}
		component = GameObject.Find("ClearApply").GetComponent<DebugDialogParam>();
		if (component.CheckPushed())
		{
			// Empties the player's ApplyFriends collection in memory; nothing in this method saves
			// it.
			mGame.mPlayer.ApplyFriends.Clear();
		}
	}

	/// <summary>
	/// Builds the SERVER_IAP page, then wires up logging and server results. Each ServerIAP result
	/// event and Server.GetWallPaperEvent gets a handler that clears ServerIAP_Busy, and
	/// Application.logMessageReceived feeds the log queue. OnLeave_ServerIAP removes exactly these
	/// handlers, so the two lists must stay in step.
	/// </summary>
	private void OnEnter_ServerIAP(DebugDialog self)
	{
		float y = 230f;
		float rowHeight = 60f;
		DebugDialogParam debugDialogParam = Util.CreateGameObject("LOG", mCurrentPageObject).AddComponent<DebugDialogParam>();
		debugDialogParam.Init("LOG", 0f);
		debugDialogParam.transform.localPosition = new Vector3(0f, y, 0f);
		y -= rowHeight;
		debugDialogParam = Util.CreateGameObject("COMMANDS", mCurrentPageObject).AddComponent<DebugDialogParam>();
		// The command slider runs over the indexes of _ServerIAP_COMMANDS, 0 to 8, and opens on
		// entry 0.
		debugDialogParam.Init(_ServerIAP_COMMANDS[0], 0f, 1f, 0f, _ServerIAP_COMMANDS.Length - 1);
		debugDialogParam.transform.localPosition = new Vector3(0f, y, 0f);
		y -= rowHeight;
		debugDialogParam = Util.CreateGameObject("RUN", mCurrentPageObject).AddComponent<DebugDialogParam>();
		debugDialogParam.Init("RUN", 0f);
		debugDialogParam.transform.localPosition = new Vector3(0f, y, 0f);
		y -= rowHeight;
		y -= rowHeight;
		debugDialogParam = Util.CreateGameObject("MC", mCurrentPageObject).AddComponent<DebugDialogParam>();
		debugDialogParam.Init("MC", 0f);
		debugDialogParam.transform.localPosition = new Vector3(0f, y, 0f);
		y -= rowHeight;
		y -= rowHeight;
		y -= rowHeight;
		debugDialogParam = Util.CreateGameObject("IMAGENUM", mCurrentPageObject).AddComponent<DebugDialogParam>();
		// IMAGENUM has an empty label and runs 0 to 999; OnUpdate_ServerIAP writes the three-digit
		// number into it.
		debugDialogParam.Init(string.Empty, 0f, 1f, 0f, 999f);
		debugDialogParam.transform.localPosition = new Vector3(0f, y, 0f);
		y -= rowHeight;
		debugDialogParam = Util.CreateGameObject("WALLPAPER", mCurrentPageObject).AddComponent<DebugDialogParam>();
		debugDialogParam.Init("WALLPAPER", 0f);
		debugDialogParam.transform.localPosition = new Vector3(0f, y, 0f);
		y -= rowHeight;
		y -= rowHeight;
		ServerIAP_Busy = false;
		ServerIAP.CurrencySpendEvent += ServerIAP_OnResult;
		ServerIAP.CurrencyCheckEvent += ServerIAP_OnResult;
		ServerIAP.SubcurrencyCheckEvent += ServerIAP_OnResult;
		ServerIAP.SubcurrencyChargeEvent += ServerIAP_OnResult;
		ServerIAP.BirthdayGetEvent += ServerIAP_OnResult;
		ServerIAP.BirthdaySetEvent += ServerIAP_OnResult;
		ServerIAP.ChargeCheckEvent += ServerIAP_OnResult;
		Server.GetWallPaperEvent += ServerIAP_OnGetWallPaper;
		ServerIAP_LogEnabled = false;
		// The log box covers the whole screen as measured now.
		ServerIAP_DrawRect = new Rect(0f, 0f, Screen.width, Screen.height);
		GUIStyleState gUIStyleState = new GUIStyleState();
		gUIStyleState.textColor = Color.white;
		// A 1x1 black texture at 25 percent alpha is the box background behind white 10-point
		// text.
		Texture2D texture2D = new Texture2D(1, 1);
		texture2D.SetPixel(0, 0, new Color(0f, 0f, 0f, 0.25f));
		texture2D.Apply();
		gUIStyleState.background = texture2D;
		ServerIAP_Style = new GUIStyle();
		ServerIAP_Style.normal = gUIStyleState;
		ServerIAP_Style.contentOffset = new Vector2(2f, 2f);
		ServerIAP_Style.fontSize = 10;
		ServerIAP_Style.alignment = TextAnchor.UpperLeft;
		ServerIAP_Style.wordWrap = false;
		ServerIAP_Style.stretchWidth = true;
		// From here on every Unity log message is passed to ServerIAP_HandleLog until
		// OnLeave_ServerIAP removes it.
		Application.logMessageReceived += ServerIAP_HandleLog;
	}

	/// <summary>
	/// Removes the handlers added in OnEnter_ServerIAP. The events are reached through the class
	/// names, so they are static, and a handler left in place would keep calling this dialog after
	/// it is gone. Also clears busy, closes an open error dialog and returns mBaseState to MAIN.
	/// </summary>
	private void OnLeave_ServerIAP(DebugDialog self)
	{
		Application.logMessageReceived -= ServerIAP_HandleLog;
		ServerIAP.CurrencySpendEvent -= ServerIAP_OnResult;
		ServerIAP.CurrencyCheckEvent -= ServerIAP_OnResult;
		ServerIAP.SubcurrencyCheckEvent -= ServerIAP_OnResult;
		ServerIAP.SubcurrencyChargeEvent -= ServerIAP_OnResult;
		ServerIAP.BirthdayGetEvent -= ServerIAP_OnResult;
		ServerIAP.BirthdaySetEvent -= ServerIAP_OnResult;
		ServerIAP.ChargeCheckEvent -= ServerIAP_OnResult;
		Server.GetWallPaperEvent -= ServerIAP_OnGetWallPaper;
		ServerIAP_Busy = false;
		if (mServerIAP_ConfirmDialog != null)
		{
			mServerIAP_ConfirmDialog.Close();
		}
		mBaseState.Change(BASE_STATE.MAIN);
	}

	/// <summary>
	/// Keeps a rolling tail of log messages: trims the queue to 50, then adds one, so it holds at
	/// most 51; e.g. at 51 one is dropped and the new one brings it back to 51. Only the message
	/// text is kept; the stack trace is dropped.
	/// </summary>
	public static void ServerIAP_HandleLog(string condition, string stackTrace, LogType type)
	{
		while (ServerIAP_LogQueue.Count > 50)
		{
			ServerIAP_LogQueue.Dequeue();
		}
		ServerIAP_LogQueue.Enqueue(new ServerIAP_Log { type = type, log = condition });
	}

	/// <summary>
	/// Called from OnGUI through CallPageGUI while mState is MAIN. With logging on and messages
	/// queued, it joins a snapshot of the queue, one message per line, oldest first, and draws it
	/// as one box over the screen.
	/// </summary>
	private void OnGUI_ServerIAP(DebugDialog self)
	{
		if (!ServerIAP_LogEnabled)
		{
			return;
		}
		if (ServerIAP_LogQueue.Count > 0)
		{
			StringBuilder stringBuilder = new StringBuilder();
			foreach (ServerIAP_Log entry in ServerIAP_LogQueue.ToArray())
			{
				stringBuilder.AppendLine(entry.log);
			}
			GUI.Box(ServerIAP_DrawRect, new GUIContent(stringBuilder.ToString()), ServerIAP_Style);
		}
	}

	/// <summary>
	/// Shows the generic network error for this page, one at a time, and moves mBaseState to WAIT
	/// until it closes.
	/// </summary>
	private void ServerIAP_ShowErrorDialog(int error)
	{
		if (mServerIAP_ConfirmDialog == null)
		{
			mServerIAP_ConfirmDialog = Util.CreateGameObject("ConfirmDialog", base.gameObject).AddComponent<ConfirmDialog>();
			mServerIAP_ConfirmDialog.Init(Localization.Get("Network_Error_Title"), Localization.Get("Network_Error_Desc"), ConfirmDialog.CONFIRM_DIALOG_STYLE.CLOSE_ONLY);
			mServerIAP_ConfirmDialog.SetClosedCallback(ServerIAP_OnConfirmDialogClosed_Sales);
			mServerIAP_ConfirmDialog.SetBaseDepth(70);
			mBaseState.Change(BASE_STATE.WAIT);
		}
	}

	private void ServerIAP_OnConfirmDialogClosed_Sales(ConfirmDialog.SELECT_ITEM item)
	{
		mServerIAP_ConfirmDialog = null;
		mBaseState.Change(BASE_STATE.MAIN);
	}

	private bool ServerIAP_IsBusy
	{
		get
		{
			return ServerIAP_Busy == true;
		}
	}

	/// <summary>
	/// Result handler shared by all ServerIAP events this page subscribes to. Logging is wrapped in
	/// an empty catch so a throwing ToString cannot keep ServerIAP_Busy from being cleared.
	/// </summary>
	private void ServerIAP_OnResult(int result, object ret_obj)
	{
		try
		{
			JALTAROLog.I(string.Format("ServerIAP_OnResult({0}) = {1}", result, (ret_obj == null) ? "(null)" : ret_obj.ToString()));
		}
		catch (Exception)
		{
		}
		ServerIAP_Busy = false;
	}

	/// <summary>
	/// Wallpaper result handler: logs the url and clears the busy flag in the same way.
	/// </summary>
	private void ServerIAP_OnGetWallPaper(int result, int code, string url)
	{
		try
		{
			JALTAROLog.I(string.Format("ServerIAP_OnGetWallPaper({0}) = {1}", result, url));
		}
		catch (Exception)
		{
		}
		ServerIAP_Busy = false;
	}

	/// <summary>
	/// Runs each frame in MAIN. LOG toggles the overlay, COMMANDS labels the chosen command, RUN
	/// sends it, IMAGENUM formats the wallpaper number and WALLPAPER requests it; the MC row is
	/// handled last and only while mBaseState is MAIN.
	/// </summary>
	private void OnUpdate_ServerIAP(DebugDialog self)
	{
		DebugDialogParam debugDialogParam = GameObject.Find("LOG").GetComponent<DebugDialogParam>();
		if (debugDialogParam.CheckPushed())
		{
			ServerIAP_LogEnabled = !ServerIAP_LogEnabled;
			// The row shows 1 while the overlay is on and 0 while it is off.
			debugDialogParam.SetValue((!ServerIAP_LogEnabled) ? 0 : 1);
		}
		debugDialogParam = GameObject.Find("COMMANDS").GetComponent<DebugDialogParam>();
		int command = (int)debugDialogParam.mParamValue;
		// The range check keeps an index outside the table from being used; the slider limits
		// already hold it at 0 to 8.
		if (command >= 0 && command < _ServerIAP_COMMANDS.Length)
		{
			debugDialogParam.SetDesc(_ServerIAP_COMMANDS[command]);
		}
		debugDialogParam = GameObject.Find("RUN").GetComponent<DebugDialogParam>();
		// While a call is pending the RUN row's press is not checked at all.
		if (ServerIAP_IsBusy)
		{
		}
		else if (debugDialogParam.CheckPushed())
		{
			bool accepted = false;
			bool sendsRequest = true;
			switch (command)
			{
			// Command 1 sends nothing. Clearing sendsRequest skips the busy flag and the error dialog.
			case 1:
				sendsRequest = false;
				break;
			case 2:
				// Cases 2 to 8 each call one ServerIAP request with fixed test arguments: spend 0,
				// an empty charge target list, a birthday ten years before now, charge check 0.
				accepted = ServerIAP.CurrencySpend(0);
				break;
			case 3:
				accepted = ServerIAP.CurrencyCheck();
				break;
			case 4:
				accepted = ServerIAP.SubcurrencyCheck();
				break;
			case 5:
				accepted = ServerIAP.SubcurrencyCharge(new List<SCTarget>());
				break;
			case 6:
				accepted = ServerIAP.BirthdaySet(DateTime.Now.AddYears(-10));
				break;
			case 7:
				accepted = ServerIAP.BirthdayGet();
				break;
			case 8:
				accepted = ServerIAP.ChargeCheck(0);
				break;
			default:
				sendsRequest = false;
				break;
			}
			if (sendsRequest)
			{
				// Busy is set only when the call was accepted, so a refused call leaves RUN usable
				// and shows the error dialog.
				ServerIAP_Busy = accepted;
				JALTAROLog.I(string.Format("{0} API result={1}", _ServerIAP_COMMANDS[command], accepted));
				if (!accepted)
				{
					ServerIAP_ShowErrorDialog(1);
				}
			}
		}
		debugDialogParam = GameObject.Find("IMAGENUM").GetComponent<DebugDialogParam>();
		int imageNumber = (int)debugDialogParam.mParamValue;
		// Numbers 0 to 999 are shown with three digits; e.g. 7 shows 007, the same string later
		// sent as the wallpaper id.
		if (imageNumber >= 0 && imageNumber < 1000)
		{
			debugDialogParam.SetDesc(string.Format("{0:000}", imageNumber));
		}
		debugDialogParam = GameObject.Find("WALLPAPER").GetComponent<DebugDialogParam>();
		if (ServerIAP_IsBusy)
		{
		}
		else if (debugDialogParam.CheckPushed())
		{
			bool accepted = false;
			string wallpaperID = string.Format("{0:000}", imageNumber);
			accepted = Server.GetWallPaper(wallpaperID);
			ServerIAP_Busy = accepted;
			JALTAROLog.I(string.Format("{0} WALLPAPER result={1}", wallpaperID, accepted));
			if (!accepted)
			{
				ServerIAP_ShowErrorDialog(1);
			}
		}
		// The MC row is skipped while mBaseState is not MAIN, e.g. while an error dialog or the
		// purchase dialog is open.
		if (mBaseState.GetStatus() != BASE_STATE.MAIN)
		{
			return;
		}
		debugDialogParam = GameObject.Find("MC").GetComponent<DebugDialogParam>();
		if (debugDialogParam.CheckPushed())
		{
			// The purchase dialog is a child of the page object; mBaseState stays WAIT until
			// ServerIAP_OnTestDialogClosed resets it to MAIN.
			mServerIAP_PurchaseDialog = Util.CreateGameObject("Debug_ServerIAP_PurchaseDialog", mCurrentPageObject).AddComponent<Debug_ServerIAP_PurchaseDialog>();
			mServerIAP_PurchaseDialog.Init();
			mServerIAP_PurchaseDialog.SetClosedCallback(ServerIAP_OnTestDialogClosed);
			mBaseState.Reset(BASE_STATE.WAIT);
		}
	}

	public void ServerIAP_OnTestDialogClosed()
	{
		mBaseState.Reset(BASE_STATE.MAIN);
	}

	/// <summary>
	/// Builds the SHOP page. The item slider runs 0 to the number of shop items, where 1 means the
	/// first item and 0 none; then come the offer time, purchase limit, add and remove buttons, a
	/// gap, and the stage skip rows.
	/// </summary>
	private void OnEnter_Shop(DebugDialog self)
	{
		float y = 230f;
		float rowHeight = 70f;
		int shopItemCount = 0;
		// Counts one per entry, giving the same number as mShopItemData.Count.
		for (int i = 0; i < mGame.mShopItemData.Count; i++)
		{
			shopItemCount++;
		}
		DebugDialogParam debugDialogParam = Util.CreateGameObject("ShopAdd_ItemNumber", mCurrentPageObject).AddComponent<DebugDialogParam>();
		debugDialogParam.Init(Localization.Get("Debug_ShopID"), 0f, 1f, 0f, shopItemCount);
		debugDialogParam.transform.localPosition = new Vector3(0f, y, 0f);
		y -= rowHeight;
		debugDialogParam = Util.CreateGameObject("ShopTime", mCurrentPageObject).AddComponent<DebugDialogParam>();
		// Offer time in minutes, 0 to 120 in steps of 10; the limit below runs 0 to 120 in steps
		// of 1.
		debugDialogParam.Init(Localization.Get("Debug_ShopTimer"), 0f, 10f, 0f, 120f);
		debugDialogParam.transform.localPosition = new Vector3(0f, y, 0f);
		y -= rowHeight;
		debugDialogParam = Util.CreateGameObject("ShopLimit", mCurrentPageObject).AddComponent<DebugDialogParam>();
		debugDialogParam.Init(Localization.Get("Debug_ShopLimit"), 0f, 1f, 0f, 120f);
		debugDialogParam.transform.localPosition = new Vector3(0f, y, 0f);
		y -= rowHeight;
		debugDialogParam = Util.CreateGameObject("ShopAdd_ItemData", mCurrentPageObject).AddComponent<DebugDialogParam>();
		debugDialogParam.Init(Localization.Get("Debug_ShopAdd"), 0f);
		debugDialogParam.transform.localPosition = new Vector3(0f, y, 0f);
		y -= rowHeight;
		debugDialogParam = Util.CreateGameObject("ShopSub_ItemData", mCurrentPageObject).AddComponent<DebugDialogParam>();
		debugDialogParam.Init(Localization.Get("Debug_ShopAllSub"), 0f);
		debugDialogParam.transform.localPosition = new Vector3(0f, y, 0f);
		y -= rowHeight;
		y -= rowHeight;
		debugDialogParam = Util.CreateGameObject("StageSkipAdd_IDNumber", mCurrentPageObject).AddComponent<DebugDialogParam>();
		debugDialogParam.Init(Localization.Get("Debug_StageSkipID"), 0f, 1f, 0f, 10f);
		debugDialogParam.transform.localPosition = new Vector3(0f, y, 0f);
		y -= rowHeight;
		debugDialogParam = Util.CreateGameObject("StageSkipAdd", mCurrentPageObject).AddComponent<DebugDialogParam>();
		debugDialogParam.Init(Localization.Get("Debug_StageSkipAdd"), 0f);
		debugDialogParam.transform.localPosition = new Vector3(0f, y, 0f);
		y -= rowHeight;
	}

	private void OnLeave_ShopItem(DebugDialog self)
	{
		mBaseState.Change(BASE_STATE.MAIN);
	}

	/// <summary>
	/// Runs each frame in MAIN. Adding is split across two runs: the add button sets mRecord and
	/// the next run builds the entry; the stage skip button works the same way through
	/// mRecordStageSkipID.
	/// </summary>
	private void OnUpdate_ShopItem(DebugDialog self)
	{
		DebugDialogParam component;
		if (mRecord)
		{
			component = GameObject.Find("ShopAdd_ItemNumber").GetComponent<DebugDialogParam>();
			ShopLimitedTime shopLimitedTime = new ShopLimitedTime();
			int itemNumber = 0;
			// Item numbers are 1-based: slider 1 picks mShopItemData[0] and slider 3 picks [2];
			// slider 0 matches nothing and leaves ShopItemID at its default.
			for (int i = 0; i < mGame.mShopItemData.Count; i++)
			{
				itemNumber++;
				if (itemNumber == (int)component.mParamValue)
				{
					shopLimitedTime.ShopItemID = mGame.mShopItemData[i].Index;
				}
			}
			DebugDialogParam component2 = GameObject.Find("ShopTime").GetComponent<DebugDialogParam>();
			int offerMinutes = (int)component2.mParamValue;
			DateTime now = DateTime.Now;
			DateTime dateTime = now.AddMinutes(offerMinutes);
			// The end time is now plus the offer minutes as a Unix timestamp; e.g. 30 gives an
			// offer ending half an hour after the add.
			shopLimitedTime.EndTime = (long)DateTimeUtil.DateTimeToUnixTimeStamp(dateTime);
			DebugDialogParam component3 = GameObject.Find("ShopLimit").GetComponent<DebugDialogParam>();
			shopLimitedTime.ShopItemLimit = (int)component3.mParamValue;
			// The same object is added to both lists, so a later change to it shows in both.
			mGame.SegmentProfile.ShopSetItemList.Add(shopLimitedTime);
			mGame.SegmentProfile.ShopItemList.Add(shopLimitedTime);
			mRecord = false;
		}
		component = GameObject.Find("ShopTime").GetComponent<DebugDialogParam>();
		int minutes = (int)component.mParamValue;
		// While the offer time is above 0 the label shows the end date after its '=' and
		// GET_GAME_INFO_FREQ is set to the minutes, every frame.
		if (minutes > 0)
		{
			DateTime now2 = DateTime.Now;
			DateTime dateTime2 = now2.AddMinutes(minutes);
			string[] array = component.mDesc.text.Split('=');
			component.SetDesc(array[0] + "=\n" + string.Format("{0}/{1} {2}:{3}", dateTime2.Month, dateTime2.Day, dateTime2.Hour, dateTime2.Minute));
			GameMain.GET_GAME_INFO_FREQ = minutes;
		}
		component = GameObject.Find("ShopLimit").GetComponent<DebugDialogParam>();
		component = GameObject.Find("ShopAdd_ItemData").GetComponent<DebugDialogParam>();
		if (component.CheckPushed())
		{
			mRecord = true;
		}
		component = GameObject.Find("ShopSub_ItemData").GetComponent<DebugDialogParam>();
		if (component.CheckPushed())
		{
			// Empties ShopSetItemList and removes every timed entry, EndTime above 0, from
			// ShopItemList. The loop runs backward so RemoveAt does not shift entries that have
			// not been visited yet.
			mGame.SegmentProfile.ShopSetItemList.Clear();
			for (int i = mGame.SegmentProfile.ShopItemList.Count - 1; i >= 0; i--)
			{
				if (mGame.SegmentProfile.ShopItemList[i].EndTime > 0)
				{
					mGame.SegmentProfile.ShopItemList.RemoveAt(i);
				}
			}
		}
		if (mRecordStageSkipID)
		{
			component = GameObject.Find("StageSkipAdd_IDNumber").GetComponent<DebugDialogParam>();
			// The stored index is the slider value plus 24; e.g. slider 0 gives 24 and slider 10
			// gives 34.
			mGame.SegmentProfile.StageSkipShopItemIndex = (int)component.mParamValue + 24;
			mRecordStageSkipID = false;
		}
		component = GameObject.Find("StageSkipAdd").GetComponent<DebugDialogParam>();
		if (component.CheckPushed())
		{
			mRecordStageSkipID = true;
		}
	}

	/// <summary>
	/// Builds the STORY page: a title label, the story id slider, labels for the chosen story's
	/// title and lock state, a toggle that flips its lock state, and buttons that unlock or lock
	/// every story.
	/// </summary>
	private void OnEnter_Story(DebugDialog self)
	{
		float y = 230f;
		float rowHeight = 64f;
		UIFont font = GameMain.LoadFont();
		UILabel titleLabel = Util.CreateLabel("DemoTitle", mCurrentPageObject, font);
		Util.SetLabelInfo(titleLabel, "Story Demo Menu", mBaseDepth + 2, new Vector3(0f, y, 0f), 24, 0, 1, UIWidget.Pivot.Center);
		SetDialogLabelEffect2(titleLabel);
		y -= rowHeight;
		DebugDialogParam debugDialogParam = Util.CreateGameObject("StoryDemoID", mCurrentPageObject).AddComponent<DebugDialogParam>();
		debugDialogParam.Init(Localization.Get("Debug_StoryDemoID"), mSelectedStoryID, 1f, 0f, mGame.mStoryDemoData.Count - 1);
		debugDialogParam.transform.localPosition = new Vector3(0f, y, 0f);
		y -= rowHeight;
		// A stored choice beyond the current list is reset to 0 before the list is indexed.
		if (mSelectedStoryID >= mGame.mStoryDemoData.Count)
		{
			mSelectedStoryID = 0;
		}
		StoryDemoData storyDemoData = mGame.mStoryDemoData[mSelectedStoryID];
		mDemoName = Util.CreateLabel("DemoName", mCurrentPageObject, font);
		Util.SetLabelInfo(mDemoName, Localization.Get(storyDemoData.title), mBaseDepth + 2, new Vector3(0f, y, 0f), 16, 0, 1, UIWidget.Pivot.Center);
		SetDialogLabelEffect2(mDemoName);
		y -= rowHeight;
		bool completed = mGame.mPlayer.IsStoryCompleted(mSelectedStoryID);
		// This label shares the name DemoName with the title label; both are reached through their
		// fields, never by name.
		mDemoUnlocked = Util.CreateLabel("DemoName", mCurrentPageObject, font);
		Util.SetLabelInfo(mDemoUnlocked, completed ? "Unlocked" : "Lock", mBaseDepth + 2, new Vector3(0f, y, 0f), 16, 0, 1, UIWidget.Pivot.Center);
		SetDialogLabelEffect2(mDemoUnlocked);
		y -= rowHeight;
		debugDialogParam = Util.CreateGameObject("StoryDemoUnlock", mCurrentPageObject).AddComponent<DebugDialogParam>();
		debugDialogParam.Init(Localization.Get("Debug_StoryDemoUnlock"), completed);
		debugDialogParam.transform.localPosition = new Vector3(0f, y, 0f);
		y -= rowHeight;
		debugDialogParam = Util.CreateGameObject("StoryDemoAllUnlock", mCurrentPageObject).AddComponent<DebugDialogParam>();
		debugDialogParam.Init(Localization.Get("Debug_StoryDemoAllUnlock"), false);
		debugDialogParam.transform.localPosition = new Vector3(0f, y, 0f);
		y -= rowHeight;
		debugDialogParam = Util.CreateGameObject("StoryDemoAllLock", mCurrentPageObject).AddComponent<DebugDialogParam>();
		debugDialogParam.Init(Localization.Get("Debug_StoryDemoAllLock"), false);
		debugDialogParam.transform.localPosition = new Vector3(0f, y, 0f);
		y -= rowHeight;
	}

	private void OnLeave_Story(DebugDialog self)
	{
	}

	/// <summary>
	/// Runs each frame in MAIN. Each row acts only when it reports a change; the three button rows
	/// call Unpushed and then DoProcess after acting, and the labels are refreshed from player data
	/// after each change.
	/// </summary>
	private void OnUpdate_Story(DebugDialog self)
	{
		DebugDialogParam component = GameObject.Find("StoryDemoID").GetComponent<DebugDialogParam>();
		DebugDialogParam component3;
		if (component != null && component.IsChanged)
		{
			int storyID = (int)component.mParamValue;
			if (mSelectedStoryID != storyID && mGame.mStoryDemoData.Count > mSelectedStoryID)
			{
				mSelectedStoryID = storyID;
			}
			// Refreshes both labels for the chosen story and sets the slider to mSelectedStoryID.
			StoryDemoData storyDemoData = mGame.mStoryDemoData[mSelectedStoryID];
			Util.SetLabelText(mDemoName, Localization.Get(storyDemoData.title));
			Util.SetLabelText(mDemoUnlocked, mGame.mPlayer.IsStoryCompleted(mSelectedStoryID) ? "Unlocked" : "Lock");
			component.SetValue(mSelectedStoryID);
			component.DoProcess();
		}
		component = GameObject.Find("StoryDemoUnlock").GetComponent<DebugDialogParam>();
		if (component != null && component.IsChanged)
		{
			// The toggle's own value is not read: the chosen story's state is flipped, completed
			// to locked or locked to completed, and the label then shows the state read back from
			// player data.
			bool completed = mGame.mPlayer.IsStoryCompleted(mSelectedStoryID);
			if (completed)
			{
				mGame.mPlayer.StoryLock(mSelectedStoryID);
			}
			else
			{
				mGame.mPlayer.StoryComplete(mSelectedStoryID);
			}
			completed = mGame.mPlayer.IsStoryCompleted(mSelectedStoryID);
			Util.SetLabelText(mDemoUnlocked, completed ? "Unlocked" : "Lock");
			component.Unpushed();
			component.DoProcess();
		}
		component = GameObject.Find("StoryDemoAllUnlock").GetComponent<DebugDialogParam>();
		if (component != null && component.IsChanged)
		{
			// Completes every story that is not completed yet; the all-lock block below does the
			// reverse with StoryLock.
			for (int i = 0; i < mGame.mStoryDemoData.Count; i++)
			{
				if (!mGame.mPlayer.IsStoryCompleted(i))
				{
					mGame.mPlayer.StoryComplete(i);
				}
			}
			StoryDemoData storyDemoData2 = mGame.mStoryDemoData[mSelectedStoryID];
			Util.SetLabelText(mDemoName, Localization.Get(storyDemoData2.title));
			Util.SetLabelText(mDemoUnlocked, mGame.mPlayer.IsStoryCompleted(mSelectedStoryID) ? "Unlocked" : "Lock");
			component.Unpushed();
			component.DoProcess();
		}
		component3 = GameObject.Find("StoryDemoAllLock").GetComponent<DebugDialogParam>();
		if (component3 == null || !component3.IsChanged)
		{
			return;
		}
		for (int i = 0; i < mGame.mStoryDemoData.Count; i++)
		{
			if (mGame.mPlayer.IsStoryCompleted(i))
			{
				mGame.mPlayer.StoryLock(i);
			}
		}
		StoryDemoData storyDemoData3 = mGame.mStoryDemoData[mSelectedStoryID];
		Util.SetLabelText(mDemoName, Localization.Get(storyDemoData3.title));
		Util.SetLabelText(mDemoUnlocked, mGame.mPlayer.IsStoryCompleted(mSelectedStoryID) ? "Unlocked" : "Lock");
		component3.Unpushed();
		component3.DoProcess();
	}

	/// <summary>
	/// Subscribes the add-gem reply handler once per dialog; OnCloseFinished removes it.
	/// </summary>
	public override void Start()
	{
		base.Start();
		ServerIAP.DebugSubcurrencyChargeEvent += Server_OnAddGem;
	}

	/// <summary>
	/// Drives mState each frame. While GetBusy is true the switch is skipped but both state
	/// machines still advance; otherwise the current state's step runs first. WAIT has no case and
	/// idles until a dialog callback changes mState.
	/// </summary>
	public override void Update()
	{
		if (GetBusy())
		{
			mState.Update();
			base.Update();
			return;
		}
		switch (mState.GetStatus())
		{
		case STATE.INIT:
			OnStateInit();
			break;
		case STATE.MAIN:
			OnStateMain();
			break;
		case STATE.QUIT:
			OnStateQuit();
			break;
		case STATE.NETWORK_00_1:
			// Add-gem step one waits. A request that ended without success shows the NO SEND
			// dialog and goes to WAIT; a reply from Server_OnAddGem has already moved the state on
			// to NETWORK_00_2 instead.
			if (mAddGemCheckDone && !mAddGemSuccess)
			{
				mSendFinishDialog = Util.CreateGameObject("ConfirmAddGem", ParentGameObject).AddComponent<ConfirmDialog>();
				mSendFinishDialog.Init("ERROR", "NO SEND!!!", ConfirmDialog.CONFIRM_DIALOG_STYLE.OK_ONLY);
				mSendFinishDialog.SetClosedCallback(SendFinishDialogClosed);
				mState.Change(STATE.WAIT);
			}
			break;
		case STATE.NETWORK_00_2:
			// Add-gem step two destroys any result dialog still open so only one exists, shows the
			// title and message set by Server_OnAddGem, then waits in WAIT for
			// SendFinishDialogClosed.
			if (mSendFinishDialog != null)
			{
				UnityEngine.Object.Destroy(mSendFinishDialog.gameObject);
				mSendFinishDialog = null;
			}
			mSendFinishDialog = Util.CreateGameObject("ConfirmAddGem", ParentGameObject).AddComponent<ConfirmDialog>();
			mSendFinishDialog.Init(mAddGemTitle, mAddGemMessage, ConfirmDialog.CONFIRM_DIALOG_STYLE.OK_ONLY);
			mSendFinishDialog.SetClosedCallback(SendFinishDialogClosed);
			mState.Change(STATE.WAIT);
			break;
		}
		mState.Update();
		base.Update();
	}

	/// <summary>
	/// Unity calls this for immediate-mode GUI; drawing happens only in MAIN, so never during INIT,
	/// WAIT or the network states.
	/// </summary>
	public void OnGUI()
	{
		STATE status = mState.GetStatus();
		if (status == STATE.MAIN)
		{
			OnStateMainGUI();
		}
	}

	/// <summary>
	/// Runs once after each page switch. Each PageButton_n is found by name; the open page's button
	/// becomes gray in every color state and the others black, then mState moves to MAIN so the
	/// page update starts on a later frame.
	/// </summary>
	public void OnStateInit()
	{
		int pageCount = Enum.GetValues(typeof(PAGE)).Length;
		for (int i = 0; i < pageCount; i++)
		{
			UIButton component = GameObject.Find("PageButton_" + i).GetComponent<UIButton>();
			UISprite component2 = component.gameObject.GetComponent<UISprite>();
			if (mCurrentPage == i)
			{
				component.defaultColor = Color.gray;
				component.disabledColor = Color.gray;
				component.hover = UnityEngine.Color.gray;
				component.pressed = UnityEngine.Color.gray;
				component2.color = UnityEngine.Color.gray;
				component.UpdateColor(true);
			}
			else
			{
				component.defaultColor = UnityEngine.Color.black;
				component.disabledColor = UnityEngine.Color.black;
				component.hover = UnityEngine.Color.black;
				component.pressed = UnityEngine.Color.black;
				component2.color = UnityEngine.Color.black;
				component.UpdateColor(true);
			}
		}
		mState.Change(STATE.MAIN);
	}

	public void OnStateMain()
	{
		PAGE val = (PAGE)mCurrentPage;
		CallPageUpdate(val);
	}

	public void OnStateMainGUI()
	{
		PAGE val = (PAGE)mCurrentPage;
		CallPageGUI(val);
	}

	/// <summary>
	/// Polled every frame in QUIT: the application quits on the first frame GameMain.IsServerSaving
	/// is false.
	/// </summary>
	public void OnStateQuit()
	{
		if (!GameMain.IsServerSaving)
		{
			GameMain.ApplicationQuit();
		}
	}

	/// <summary>
	/// Builds the frame, one button per PAGE value and the cancel button, then opens CHEAT.
	/// </summary>
	public override void BuildDialog()
	{
		JALTAROImage image = ResourceManager.LoadImage("HUD").Image;
		string empty = string.Empty;
		empty = Localization.Get("Debug_Title");
		InitDialogFrame(DIALOG_SIZE.XLARGE, DIALOG_STYLE.TITLED, empty);
		int pageCount = Enum.GetValues(typeof(PAGE)).Length;
		float rowOffsetY = 0f;
		float rowOffsetX = 0f;
		for (int i = 0; i < pageCount; i++)
		{
			// Buttons 0 to 9 form the top row at y 362 with x = -242 + 55*i; from 10 on, the
			// second row sits 55 lower and 550 further left, so button 10 lands at x -242 under
			// button 0 and button 13 at -77.
			if (i < 10)
			{
				rowOffsetY = 0f;
				rowOffsetX = 0f;
			}
			else
			{
				rowOffsetY = -55f;
				rowOffsetX = -550f;
			}
			UIButton pageButton = Util.CreateImageButton("PageButton_" + i, base.gameObject, image);
			// Sprite names repeat every ten, num0 to num9, so button 10 shows the same digit image
			// as button 0.
			empty = "num" + i % 10;
			Util.SetImageButtonInfo(pageButton, empty, empty, empty, mBaseDepth + 3, new Vector3(-242f + i * 55f + rowOffsetX, 362f + rowOffsetY, 0f), Vector3.one);
			// A click calls OnPagePushed by name, which reads the page number back from the
			// PageButton_n object name.
			Util.AddImageButtonMessage(pageButton, this, "OnPagePushed", UIButtonMessage.Trigger.OnClick);
			UISprite sprite = pageButton.gameObject.GetComponent<UISprite>();
			sprite.color = UnityEngine.Color.black;
		}
		CreateCancelButton("OnCancelPushed");
		SetPage((int)PAGE.CHEAT);
	}

	/// <summary>
	/// Switches pages in a fixed order: the old page's leave handler runs while its objects still
	/// exist so it can close its dialogs, then its root is destroyed. Destroy completes at frame
	/// end; with mState at INIT no page update runs before then, so Find does not return an old row
	/// with a reused name.
	/// </summary>
	private void SetPage(int page)
	{
		if (mCurrentPageObject != null)
		{
			CallPageLeave((PAGE)mCurrentPage);
			UnityEngine.Object.Destroy(mCurrentPageObject);
		}
		mState.Change(STATE.INIT);
		mCurrentPageObject = Util.CreateGameObject("Page" + page, base.gameObject);
		mCurrentPage = page;
		PAGE val = (PAGE)mCurrentPage;
		CallPageEnter(val);
	}

	/// <summary>
	/// Dispatches the per-frame update of the open page; every PAGE value has a case, so false
	/// comes back only for an int outside the enum.
	/// </summary>
	private bool CallPageUpdate(PAGE _page)
	{
		bool result = true;
		switch (_page)
		{
		case PAGE.CHEAT:
			OnUpdate_Cheat(this);
			break;
		case PAGE.MOVABLE_PARAM:
			OnUpdate_MovableParam(this);
			break;
		case PAGE.GIFT:
			OnUpdate_Gift(this);
			break;
		case PAGE.SERVER:
			OnUpdate_Server(this);
			break;
		case PAGE.ACHIEVEMENTS:
			OnUpdate_Achievements(this);
			break;
		case PAGE.PUZZLE:
			OnUpdate_Puzzle(this);
			break;
		case PAGE.PUZZLE_B:
			OnUpdate_PuzzleB(this);
			break;
		case PAGE.PARTNER:
			OnUpdate_Partner(this);
			break;
		case PAGE.MAP:
			OnUpdate_Map(this);
			break;
		case PAGE.SERVER_IAP:
			OnUpdate_ServerIAP(this);
			break;
		case PAGE.SNS:
			OnUpdate_SNS(this);
			break;
		case PAGE.DIAG:
			OnUpdate_Diagnostic(this);
			break;
		case PAGE.SHOP:
			OnUpdate_ShopItem(this);
			break;
		case PAGE.STORY:
			OnUpdate_Story(this);
			break;
		default:
			result = false;
			break;
		}
		return result;
	}

	/// <summary>
	/// Dispatches the page's enter handler, which builds its rows under mCurrentPageObject; same
	/// case layout as CallPageUpdate.
	/// </summary>
	private bool CallPageEnter(PAGE _page)
	{
		bool result = true;
		switch (_page)
		{
		case PAGE.CHEAT:
			OnEnter_Cheat(this);
			break;
		case PAGE.MOVABLE_PARAM:
			OnEnter_MovableParam(this);
			break;
		case PAGE.GIFT:
			OnEnter_Gift(this);
			break;
		case PAGE.SERVER:
			OnEnter_Server(this);
			break;
		case PAGE.ACHIEVEMENTS:
			OnEnter_Achievements(this);
			break;
		case PAGE.PUZZLE:
			OnEnter_Puzzle(this);
			break;
		case PAGE.PUZZLE_B:
			OnEnter_PuzzleB(this);
			break;
		case PAGE.PARTNER:
			OnEnter_Partner(this);
			break;
		case PAGE.MAP:
			OnEnter_Map(this);
			break;
		case PAGE.SERVER_IAP:
			OnEnter_ServerIAP(this);
			break;
		case PAGE.SNS:
			OnEnter_SNS(this);
			break;
		case PAGE.DIAG:
			OnEnter_Diagnostic(this);
			break;
		case PAGE.SHOP:
			OnEnter_Shop(this);
			break;
		case PAGE.STORY:
			OnEnter_Story(this);
			break;
		default:
			result = false;
			break;
		}
		return result;
	}

	/// <summary>
	/// Dispatches the page's leave handler; SetPage calls it before the page object is destroyed
	/// and OnCloseFinished when the dialog goes away.
	/// </summary>
	private bool CallPageLeave(PAGE _page)
	{
		bool result = true;
		switch (_page)
		{
		case PAGE.CHEAT:
			OnLeave_Cheat(this);
			break;
		case PAGE.MOVABLE_PARAM:
			OnLeave_MovableParam(this);
			break;
		case PAGE.GIFT:
			OnLeave_Gift(this);
			break;
		case PAGE.SERVER:
			OnLeave_Server(this);
			break;
		case PAGE.ACHIEVEMENTS:
			OnLeave_Achievements(this);
			break;
		case PAGE.PUZZLE:
			OnLeave_Puzzle(this);
			break;
		case PAGE.PUZZLE_B:
			OnLeave_PuzzleB(this);
			break;
		case PAGE.PARTNER:
			OnLeave_Partner(this);
			break;
		case PAGE.MAP:
			OnLeave_Map(this);
			break;
		case PAGE.SERVER_IAP:
			OnLeave_ServerIAP(this);
			break;
		case PAGE.SNS:
			OnLeave_SNS(this);
			break;
		case PAGE.DIAG:
			OnLeave_Diagnostic(this);
			break;
		case PAGE.SHOP:
			OnLeave_ShopItem(this);
			break;
		case PAGE.STORY:
			OnLeave_Story(this);
			break;
		default:
			result = false;
			break;
		}
		return result;
	}

	/// <summary>
	/// Only the SERVER_IAP page draws immediate-mode GUI; every other page returns false.
	/// </summary>
	private bool CallPageGUI(PAGE _page)
	{
		bool result = true;
		if (_page == PAGE.SERVER_IAP)
		{
			OnGUI_ServerIAP(this);
		}
		else
		{
			result = false;
		}
		return result;
	}

	public override void OnOpenFinished()
	{
	}

	/// <summary>
	/// After the close finishes: reports mSelectItem to the callback, runs the open page's leave
	/// handler so its subscriptions are removed, drops the add-gem handler added in Start and
	/// destroys the dialog object.
	/// </summary>
	public override void OnCloseFinished()
	{
		if (mCallback != null)
		{
			mCallback(mSelectItem);
		}
		CallPageLeave((PAGE)mCurrentPage);
		ServerIAP.DebugSubcurrencyChargeEvent -= Server_OnAddGem;
		UnityEngine.Object.Destroy(base.gameObject);
	}

	public override void OnBackKeyPress()
	{
		OnCancelPushed(null);
	}

	/// <summary>
	/// Cancel and back key path, ignored while GetBusy is true. It applies the CHEAT page's stage
	/// clear through OnPageMapClosed before Close starts.
	/// </summary>
	public void OnCancelPushed(GameObject go)
	{
		if (!GetBusy())
		{
			mSelectItem = SELECT_ITEM.CANCEL;
			OnPageMapClosed();
			Close();
		}
	}

	public void OnPagePushed(GameObject go)
	{
		if (!GetBusy())
		{
			// The button name carries the page number after the underscore; e.g. PageButton_3
			// splits into PageButton and 3 and opens page 3, SERVER.
			string[] array = go.name.Split('_');
			JALTAROLog.I("Debug Page: " + array[0] + " " + array[1]);
			SetPage(int.Parse(array[1]));
		}
	}

	/// <summary>
	/// Stores the callback that OnCloseFinished calls with the selected item.
	/// </summary>
	public void SetClosedCallback(OnDialogClosed callback)
	{
		mCallback = callback;
	}

	/// <summary>
	/// Gives the MAP page the current game state; it must be set before that page is entered for
	/// the event star rows to appear.
	/// </summary>
	public void SetGameState(GameState a_state)
	{
		mGameState = a_state;
	}
}
