/*
 * Builds the event entrance screen: header bar, four rotating lace sprites, garlands, a banner
 * button per running season event, and an exit button. BuildResource first waits for the banner
 * atlases and the EVENT_ENTRANCE atlas to load. BuildDialog then creates the widgets and ends with
 * SetLayout, which OnScreenChanged calls again for a new screen size. A banner press passes its
 * event ID, read from the button name, to the event callback. The exit button and back key close
 * the dialog, and OnCloseFinished calls the closed callback before destroying the object.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class EventEntranceDialog : DialogBase
{
	/// <summary>
	/// Set through SetClosedCallback and invoked by OnCloseFinished just before the dialog object
	/// is destroyed.
	/// </summary>
	public delegate void OnDialogClosed();
	/// <summary>
	/// Receives the ID parsed from the pressed banner's name; set through SetEventCallback.
	/// </summary>
	public delegate void OnEventSelected(int a_eventID);
	
	public enum STATE
	{
		INIT = 0,
		MAIN,
		WAIT,
	}
	
	private GameStateSMMap	mGSM;
	private GameStateManager mGameState;
	
	private UIButton 	mExitButton;
	private OnDialogClosed		mCallback;
	private OnEventSelected		mEventCallback;
	
	/// <summary>
	/// Keeps the LaceRotate loops spinning. BuildDialog sets it and nothing in this class clears
	/// it, so the loops stop when the dialog object is destroyed.
	/// </summary>
	private bool mLaceMove = false;
	
	private UISprite mTitleBar;
	private UISprite mTitleCharm;
	/// <summary>
	/// Filled in order by LaceRotate, one per call; SetLayout positions all four.
	/// </summary>
	private UISprite mLace1;
	private UISprite mLace2;
	private UISprite mLace3;
	private UISprite mLace4;
	private UISprite mGarlandL;
	private UISprite mGarlandR;
	

	/// <summary>
	/// Starts at MAIN, and no call here gives it another state, so OnCancelPushed's MAIN check
	/// passes whenever the dialog is not busy.
	/// </summary>
	StatusManager<STATE>	mState = new StatusManager<STATE>(STATE.MAIN);
	private Vector2 mLogScreen = Vector2.zero;
	
	public void Init()
	{
		// ダイアログの設定
		mJellyflg = Def.DIALOG_PRODUCT.EVENT_DIALOG;
	}
	
	public override void Awake()
	{
		// These are assigned before base.Awake() runs. BuildResource later calls
		// mJelly.SetDelay(0) once its images have loaded.
		mJellyDialogOpenSpeed = 0.3f;
		mJellyDialogCloseSpeed = 0.2f;

		// ダイアログの設定
		mJellyflg = Def.DIALOG_PRODUCT.EVENT_DIALOG;
		

		mGame = SingletonMonoBehaviour<GameMain>.Instance;
		
		mJellyDelayTime = 10.0f;
		mParticleFeather = false;
		
		base.Awake();
	}
	
	public override void Start ()
    {
		base.Start();		
	}
	
	public override void OnDestroy ()
    {
		base.OnDestroy();
    }
		
	public override void Update()
    {
		base.Update();
		
		// While GetBusy() is true only the state machine ticks.
		if(GetBusy() == true)
        {
			mState.Update();
			return;
		}

		if(mGSM == null)
        {
			return;
		}

	    STATE state = mState.GetStatus();

	    switch ( state )
	    {
	        case STATE.MAIN:
	            break;
	        default:
	            break;
	    }
	
		mState.Update();
	}
	
	public override IEnumerator BuildResource()
	{
		// Requests the banner atlas of each event that is not expired and is in
		// InSessionEventList. BuildDialog applies the same test, so its synchronous loads ask for
		// atlases requested here.
		if(mGame.mEventProfile.SeasonEventList.Count >0)
		{
			
			bool isNoCommonEvent = true;
			
			SMSeasonEventSetting eventSetting = null;
			List<ResImage> asyncList = new List<ResImage>();
			
			// いま表示できるイベントを抜き出す
			for(int i=0;i< mGame.mEventProfile.SeasonEventList.Count;i++)
			{
				int eventID =  mGame.mEventProfile.SeasonEventList[i].EventID;
				
				if(mGame.IsSeasonEventExpired(eventID) == true)
				{
					continue;
				}
				if(mGame.mEventData.InSessionEventList.ContainsKey(eventID))
				{
					eventSetting = mGame.mEventData.InSessionEventList[eventID];
					
					asyncList.Add(ResourceManager.LoadImageAsync(eventSetting.BannerAtlas));
					
					isNoCommonEvent = false;
				}
			}
			
			if(!isNoCommonEvent)
			{
				for(int i=0;i<asyncList.Count;i++)
				{
					// Checks each load in list order, yielding one frame at a time until it
					// reports DONE.
					while(asyncList[i].LoadState != ResourceInstance.LOADSTATE.DONE)
					{
						yield return 0;
					}
				}
			}
		}
		
		// コレクションイメージ取得期
		ResImage resImageEntrance = ResourceManager.LoadImageAsync("EVENT_ENTRANCE");
		
		// ロード待機
		while(resImageEntrance.LoadState != ResourceInstance.LOADSTATE.DONE)
		{
			yield return 0;
		}
		
		
		// ロード
		if(mJelly != null)
		{
			mJelly.SetDelay(0);
		}
		yield break;
	}
	
	public override void BuildDialog ()
	{
		Vector2 screen = Util.LogScreenSize();
				
		// ダイアログの外形定義（ピンク）
		mLaceMove = true;
		
		// StartCoroutine runs each LaceRotate up to its first yield at once. These four calls
		// therefore fill mLace1 to mLace4 in order before SetLayout below uses them, at the same
		// positions SetLayout assigns.
		StartCoroutine(LaceRotate(this.gameObject, mBaseDepth + 1, new Vector3(screen.x/2.0f+30.0f, screen.y/2.0f-30.0f, 0) , new Vector3(1.0f, 1.0f, 1.0f), 15.0f));
		StartCoroutine(LaceRotate(this.gameObject, mBaseDepth + 1, new Vector3(screen.x/2.0f-140.0f, screen.y/2.0f+10.0f, 0) , new Vector3(0.8f, 0.8f, 1.0f), 15.0f));
		StartCoroutine(LaceRotate(this.gameObject, mBaseDepth + 1, new Vector3(-screen.x/2.0f+190.0f, -screen.y/2.0f-50.0f, 0) , new Vector3(0.8f, 0.8f, 1.0f), 15.0f));
		StartCoroutine(LaceRotate(this.gameObject, mBaseDepth + 1, new Vector3(-screen.x/2.0f-20.0f, -screen.y/2.0f+60.0f, 0) , new Vector3(1.0f, 1.0f, 1.0f), 15.0f));
	
		float x;
		float y;
		float barHeight;
		UISpriteData sprite = null;

	    JALTAROImage atlas = ResourceManager.LoadImage("EVENT_ENTRANCE").Image;
		JALTAROImage hudAtlas = ResourceManager.LoadImage("HUD").Image;
		
		UIFont font = GameMain.LoadFont();
		
		// 背景
		UISprite back;
		back = Util.CreateSprite("BackGround", this.gameObject, atlas);
		Util.SetSpriteInfo(back, "event_back", mBaseDepth-1, new Vector3(0,0,0), Vector3.one, false);
		back.type = UIBasicSprite.Type.Tiled;
		back.gameObject.transform.localScale = new Vector3(1.249f, 1.249f, 1);
		
		// 大きさをかける
		UISpriteData data = back.atlas.GetSprite("event_back");
		// Sizes the tiled background to the whole sprite including padding. A 100-wide sprite with
		// 2 units of padding on each side gives 104, and the 1.249 scale enlarges that further.
		int texturewidth  = Mathf.RoundToInt(data.width  + data.paddingLeft + data.paddingRight);
		int textureheight = Mathf.RoundToInt(data.height + data.paddingTop + data.paddingBottom);
		back.SetDimensions(texturewidth, textureheight);

		
		// ヘッダー
		string headerSpriteName = "menubar_frame";

		
		mTitleBar = Util.CreateSprite("Header", this.gameObject, hudAtlas);
		Util.SetSpriteInfo(mTitleBar, headerSpriteName, mBaseDepth + 1, new Vector3(0, 0, 0), Vector3.one, false);
		
		sprite = mTitleBar.atlas.GetSprite(headerSpriteName);
		barHeight = sprite.height;
	        // With the origin at screen centre this puts the bar flush with the top edge. Screen
	        // height 1136 and bar height 70 give y 533, so the bar's top is at 568.
	        y = (screen.y - barHeight) / 2.0f;
		mTitleBar.type = UIBasicSprite.Type.Sliced;
		mTitleBar.SetDimensions((int)screen.x, (int)barHeight);

		mTitleBar.gameObject.transform.localPosition = new Vector3(0.0f, y, 0.0f);
		
		//cell_ItemsP
		mTitleCharm = Util.CreateSprite("ItemsP", mTitleBar.gameObject, hudAtlas);
		Util.SetSpriteInfo(mTitleCharm, "menubar_pattern", mBaseDepth + 1, new Vector3(0, 0, 0), Vector3.one, false);
		mTitleCharm.type = UIBasicSprite.Type.Tiled;
		mTitleCharm.SetDimensions((int) screen.x+4, (int) barHeight);
		
		// ガーランドL
		mGarlandL = Util.CreateSprite("GarlandL", this.gameObject, atlas);
		Util.SetSpriteInfo(mGarlandL, "garland", mBaseDepth + 1, new Vector3(0, 0, 0), Vector3.one, false);
		
		
		UIButton button;
		
		UISpriteData garlandSprite = mGarlandL.atlas.GetSprite("garland");
		// The left garland sits 12 units past the left edge, flipped, with its top just under the
		// header bar. GarlandR mirrors it on the right, at mBaseDepth - 1 like the background.
		mGarlandL.gameObject.transform.localPosition = new Vector3((-screen.x+garlandSprite.width)/2.0f-12.0f, (screen.y - garlandSprite.height)/2.0f-barHeight);
		mGarlandL.flip = UIBasicSprite.Flip.Horizontally;
		
		mGarlandR = Util.CreateSprite("GarlandR", this.gameObject, atlas);
		Util.SetSpriteInfo(mGarlandR, "garland", mBaseDepth - 1, new Vector3(0, 0, 0), Vector3.one, false);
		mGarlandR.gameObject.transform.localPosition = new Vector3((screen.x-garlandSprite.width)/2.0f+12.0f, (screen.y - garlandSprite.height)/2.0f-barHeight);
		
		bool isNoEvent = true;
		
		SMSeasonEventSetting eventSetting = null;
		SeasonEventSettings eventSchedule = null;

		// いま表示できるイベントを抜き出す
		if(mGame.mEventProfile.SeasonEventList.Count >0)
		{
			// Each event that is not expired and is in InSessionEventList gets a button named
			// EventButton_ plus its ID. All buttons are placed at the origin at the same depth.
			for(int i=0;i< mGame.mEventProfile.SeasonEventList.Count;i++)
			{
				int eventID =  mGame.mEventProfile.SeasonEventList[i].EventID;
				
				if(mGame.IsSeasonEventExpired(eventID) == true)
				{
					continue;
				}
				if(mGame.mEventData.InSessionEventList.ContainsKey(eventID))
				{
					// eventSchedule and eventSetting keep the last matching event, so the schedule shows
					// the last running event in the list.
					eventSchedule = mGame.mEventProfile.SeasonEventList[i];
					eventSetting = mGame.mEventData.InSessionEventList[eventID];
					JALTAROImage seasonatlas = ResourceManager.LoadImage(eventSetting.BannerAtlas).Image;
					string seasonName  = eventSetting.BannerName;
		
					button = Util.CreateJellyImageButton("EventButton_" + eventID, this.gameObject, seasonatlas);
					Util.SetImageButtonInfo(button,seasonName, seasonName, seasonName, mBaseDepth + 3, new Vector3(0,0,0), Vector3.one);
					Util.AddImageButtonMessage(button, this, "OnCurrentEventPushed", UIButtonMessage.Trigger.OnClick);

					isNoEvent = false;
				}
			}
		}

		// With no running event only the placeholder banner is shown; eventSchedule is read only
		// in the else branch, where it has been set.
		if(isNoEvent == true)
		{
			back = Util.CreateSprite("EventPanel", this.gameObject, atlas);
			Util.SetSpriteInfo(back, "event_banner_no", mBaseDepth + 1, new Vector3(0,0,0), Vector3.one, false);
		}
		else
		{
			mGame.PlaySe("VOICE_010",-1);
			DateTime startTime = DateTimeUtil.UnixTimeStampToDateTime(eventSchedule.StartTime, true);
			DateTime endTime = DateTimeUtil.UnixTimeStampToDateTime(eventSchedule.EndTime, true);
			
			// The localized format gets eight values: start month, day, hour and minute, then the
			// same four for the end.
			string eventTerm = string.Format(Localization.Get("EventPage_Schedule"),startTime.Month , startTime.Day,
				startTime.Hour, startTime.Minute, endTime.Month , endTime.Day,
				endTime.Hour, endTime.Minute);
			
				
			back = Util.CreateSprite("EventPanel", this.gameObject, atlas);
			Util.SetSpriteInfo(back, "event_panel00", mBaseDepth + 1, new Vector3(0, 193.0f, 0), Vector3.one, false);
				
			UILabel termLabel = Util.CreateLabel("EventTitle", back.gameObject, font);
			Util.SetLabelInfo(termLabel, eventTerm, mBaseDepth + 3, new Vector3(0, 0, 0), 28, 0, 0, UIWidget.Pivot.Center);
			termLabel.color = new Color(210.0f / 255.0f, 238.0f / 255.0f, 30.0f / 255.0f, 1.0f);
			// Long schedule text shrinks to fit a 525 by 28 box.
			termLabel.overflowMethod = UILabel.Overflow.ShrinkContent;
			termLabel.SetDimensions(525, 28);
				
		}

		string h_message = Localization.Get("EventPage");
		UILabel title = Util.CreateLabel("EventDialogTitle", mTitleBar.gameObject, font);
		Util.SetLabelInfo(title, h_message, mBaseDepth + 3, new Vector3(0, 0, 0), 38, 0, 0, UIWidget.Pivot.Center);
		title.color = Def.DEFAULT_MESSAGE_COLOR;

		// Bottom-left, 60 in and 76 up; SetLayout later moves it to 70 in.
		x = (-screen.x / 2.0f) + 60.0f;
		y = (-screen.y / 2.0f) + 76.0f;
		
		// 戻るボタン
		mExitButton = Util.CreateJellyImageButton("ExitButton", this.gameObject, hudAtlas);
		Util.SetImageButtonInfo(mExitButton, "button_exit", "button_exit", "button_exit", mBaseDepth + 5, new Vector3(x, y, 0), Vector3.one);
		Util.AddImageButtonMessage(mExitButton, this, "OnCancelPushed", UIButtonMessage.Trigger.OnClick);

		// 戻る
		string message = String.Format(Localization.Get("ToMap"));//画面下文字

    UILabel exitMessage = Util.CreateLabel("Exit", mExitButton.gameObject, font);
		Util.SetLabelInfo(exitMessage, message, mBaseDepth + 3, new Vector3(0, -57.0f, 0), 22, 0, 0, UIWidget.Pivot.Center);
		exitMessage.color = new Color(55.0f / 255.0f, 28.0f / 255.0f, 79.0f / 255.0f, 1.0f);



		SetLayout(Util.ScreenOrientation);
	}
	
    public override void OnScreenChanged(ScreenOrientation o)
    {
        if (!GetBusy())
        {
            SetLayout(o);
        }
    }

    private void SetLayout(ScreenOrientation o)
    {
        Vector2 screen = Util.LogScreenSize();

        switch (o)
        {
            case ScreenOrientation.Portrait:
            case ScreenOrientation.PortraitUpsideDown:
                break;
            default:
                break;
        }


        float x = 70.0f;

        mExitButton.gameObject.transform.localPosition = new Vector3(-screen.x / 2.0f + x, -screen.y / 2.0f + 76.0f, 0.0f);

        // Unlike BuildDialog, both sprites get a fixed height of 70 and a width 2 more than the
        // screen. The bar's y still comes from the sprite's own height.
        mTitleBar.SetDimensions((int)screen.x + 2, 70);
        mTitleCharm.SetDimensions((int)screen.x + 2, 70);
		
        string headerSpriteName = "menubar_frame";
		
        UISpriteData sprite = mTitleBar.atlas.GetSprite(headerSpriteName);
        float barHeight = sprite.height;
        float y = (screen.y - barHeight) / 2.0f;
	
		
        mTitleBar.gameObject.transform.localPosition = new Vector3(0.0f, y, 0.0f);
		
        UISpriteData garlandSprite = mGarlandL.atlas.GetSprite("garland");
        mGarlandL.gameObject.transform.localPosition = new Vector3((-screen.x + garlandSprite.width) / 2.0f - 12.0f, (screen.y - garlandSprite.height) / 2.0f - barHeight);
        mGarlandR.gameObject.transform.localPosition = new Vector3((screen.x - garlandSprite.width) / 2.0f + 12.0f, (screen.y - garlandSprite.height) / 2.0f - barHeight);

        mLace1.gameObject.transform.localPosition = new Vector3(screen.x / 2.0f + 30.0f, screen.y / 2.0f - 30.0f, 0);
        mLace2.gameObject.transform.localPosition = new Vector3(screen.x / 2.0f - 140.0f, screen.y / 2.0f + 10.0f, 0);
        mLace3.gameObject.transform.localPosition = new Vector3(-screen.x / 2.0f + 190.0f, -screen.y / 2.0f - 50.0f, 0);
        mLace4.gameObject.transform.localPosition = new Vector3(-screen.x / 2.0f - 20.0f, -screen.y / 2.0f + 60.0f, 0);
    }

    public void OnCurrentEventPushed(GameObject go)
    {
        mGame.PlaySe("SE_POSITIVE", -1);

		if(mEventCallback != null)
		{
        // A name such as EventButton_12 splits into EventButton and 12, giving ID 12; int.Parse
        // throws if the second part is not a number.
        string[] splitStr = go.name.Split('_');
        if (splitStr.Length > 1)
        {
            int eventID = int.Parse(splitStr[1]);
	        mEventCallback(eventID);
		}
	}
	}

	public override void OnOpenFinished()
	{
	}
	
	public override void OnCloseFinished()
	{
		if(mCallback != null)
		{
			mCallback();
		}
		Destroy(this.gameObject);
	}
	
    public override void OnBackKeyPress()
    {
        // Goes through OnCancelPushed, so the busy and state checks apply to the back key as well.
        OnCancelPushed(null);
    }

    public override void Close()
    {
        base.Close();
    }

	public void OnCancelPushed(GameObject go)
	{
        if (GetBusy()) return;
		if(mState.GetStatus() != STATE.MAIN)
		{
			return;
		}
		
        mGame.PlaySe("SE_NEGATIVE", -1);
		Close();
	}
	
	public void SetClosedCallback(OnDialogClosed callback)
	{
		mCallback = callback;
	}
	
	public void SetEventCallback(OnEventSelected callback)
	{
		mEventCallback = callback;
	}
	
    /// <summary>
    /// Each call takes the first empty lace slot, so the fourth call fills mLace4. The sprite then
    /// turns about Z by speed degrees per second while mLaceMove is true; at 15 that is one turn
    /// every 24 seconds.
    /// </summary>
    private IEnumerator LaceRotate(GameObject parent, int depth, Vector3 pos, Vector3 scale, float speed)
	{
		// コレクションイメージ取得期
        ResImage resImageEntrance = ResourceManager.LoadImage("EVENT_ENTRANCE");
        UISprite sprite;
		if(mLace1 == null)
		{
			mLace1 = Util.CreateSprite("Lace", parent, resImageEntrance.Image);
			Util.SetSpriteInfo(mLace1, "characolle_back_lace02", depth, pos, scale, false);
			sprite = mLace1;
		}
		else if(mLace2 == null)
		{
			mLace2 = Util.CreateSprite("Lace", parent, resImageEntrance.Image);
			Util.SetSpriteInfo(mLace2, "characolle_back_lace02", depth, pos, scale, false);
			sprite = mLace2;
		}
		else if(mLace3 == null)
		{
			mLace3 = Util.CreateSprite("Lace", parent, resImageEntrance.Image);
			Util.SetSpriteInfo(mLace3, "characolle_back_lace02", depth, pos, scale, false);
			sprite = mLace3;
		}
		else
		{
			mLace4 = Util.CreateSprite("Lace", parent, resImageEntrance.Image);
			Util.SetSpriteInfo(mLace4, "characolle_back_lace02", depth, pos, scale, false);
			sprite = mLace4;
		}
		
		float angle = 0.0f;
		while(mLaceMove == true)
		{
			angle += Time.deltaTime * speed;
			sprite.gameObject.transform.localRotation = Quaternion.Euler(0, 0, angle);
			yield return 0;
		}
	}
}
