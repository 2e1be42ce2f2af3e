/*
 * Builds an options dialog of image buttons from the "HUD" image. Four toggle buttons flip game
 * settings through mGame and redraw themselves as ON or OFF, while the help, terms, privacy,
 * privacy-option and cancel buttons record a SELECT_OPTION and close the dialog. Init must run
 * before BuildDialog, because BuildDialog reads the title, size and style that Init stores.
 * mOptionChanged is cleared in OnOpenFinished and set by any toggle, so the closing handlers save
 * options only when a setting was flipped. When closing finishes, the callback receives the
 * recorded choice and the game object is destroyed.
 */
using UnityEngine;

/// <summary>
/// Option settings dialog.
/// </summary>	
public class SelectOptionDialog : DialogBase
{
	// コールバック
	public delegate void OnDialogClosed(SELECT_OPTION i);
	
	public enum OPTION_DIALOG_STYLE
	{
		OPTION_ICON,
	};
	
	// 選択肢
	public enum SELECT_OPTION
	{
		BGM,
		SE,
		COMBO,
		NOTIFICATION,
		HELP,
		MAP,
		EULA,
		PRIVACY,
		PRIVACY_OPTION,
		};
	#region DATAMEMBER
	/// <summary>
	/// The choice handed to the callback. Toggles overwrite it without closing, so only the handler
	/// that finally calls Close decides what the callback sees.
	/// </summary>
	private SELECT_OPTION mSelectItem;
	
	/// <summary>
	/// Inverse of mGame.mOptions.BGMEnable. It is refreshed in BuildDialog and after each BGM
	/// toggle, so outside code can read it.
	/// </summary>
	public bool mBgmOff { get; private set; }
	private bool mSeOff;
	private bool mNotificationOff;
	/// <summary>
	/// Set by any toggle; the closing handlers call SaveOptions only when it is true.
	/// </summary>
	private bool mOptionChanged;
	
	private OPTION_DIALOG_STYLE mStyle;
	private DIALOG_SIZE mDialogSize;
	private string mTitle;
	private string mDescription;
	
	/// <summary>
	/// May stay null, in which case OnCloseFinished just destroys the dialog.
	/// </summary>
	private OnDialogClosed mCallback;
	private WebViewDialog mHelpDialog;
	private EULADialog mEULADialog;
	private float mCloseTimer = 1.0f;
	#endregion
	private string imageName = string.Empty;
	public override void Start()
	{
		base.Start();
	}

	/// <summary>
	/// Passes zero capacity and height and null title and icon images to the frame and title setup.
	/// Only the OPTION_ICON style adds buttons.
	/// </summary>
	public override void BuildDialog()
	{	
        JALTAROImage image = ResourceManager.LoadImage("HUD").Image;

        UIFont atlasFont = GameMain.LoadFont();
		
		string titleImageName = null;
		string iconImageName = null;
		int capacity = 0;
		int height = 0;
		InitDialogFrame( mDialogSize, null , null , capacity, height );
		
		InitDialogTitle( mTitle, titleImageName, iconImageName, capacity, height );

		UIButton bt;

		float left = -166.0f;
		float center = 0.0f;
		float right = 166.0f;
		
		float button1_y = 69;
		float button2_y = -72;
		
		switch( mStyle )
		{
		case OPTION_DIALOG_STYLE.OPTION_ICON:
			{
                // Each toggle's first graphic is chosen from the current option value. The same
                // image name is passed for all three button states, so a pressed button shows no
                // separate look.
                if (mGame.mOptions.BGMEnable)
                {
                    mBgmOff = false;
                    imageName = "button_music_ON";
                }
                else
                {
                    mBgmOff = true;
                    imageName = "button_music_OFF";
                }

                // Every button sits at depth mBaseDepth + 4. The imageName field is reused as
                // scratch for each toggle's graphic.
                bt = Util.CreateJellyImageButton("ButtonBgm", base.gameObject, image, Util.BUTTON_TYPE.NORMAL);
                Util.SetImageButtonInfo(bt, imageName, imageName, imageName, mBaseDepth + 4, new Vector3(left, button1_y, 0f), Vector3.one);
                Util.AddImageButtonMessage(bt, this, "OnBgmPushed", UIButtonMessage.Trigger.OnClick);
                UIButton buttonMusic = bt;

                if (mGame.mOptions.SEEnable)
                {
                    mSeOff = false;
                    imageName = "button_sound_ON";
                }
                else
                {
                    mSeOff = true;
                    imageName = "button_sound_OFF";
                }

                bt = Util.CreateJellyImageButton("ButtonSe", base.gameObject, image, Util.BUTTON_TYPE.NORMAL);
                Util.SetImageButtonInfo(bt, imageName, imageName, imageName, mBaseDepth + 4, new Vector3(center, button1_y, 0f), Vector3.one);
                Util.AddImageButtonMessage(bt, this, "OnSePushed", UIButtonMessage.Trigger.OnClick);
                UIButton buttonSE = bt;

                // Combo keeps no local flag; only its graphic follows mGame.mOptions.ComboCutIn.
                if (mGame.mOptions.ComboCutIn)
                {
                    imageName = "button_combo_ON";
                }
                else
                {
                    imageName = "button_combo_OFF";
                }

                bt = Util.CreateJellyImageButton("ButtonCombo", base.gameObject, image, Util.BUTTON_TYPE.NORMAL);
                Util.SetImageButtonInfo(bt, imageName, imageName, imageName, mBaseDepth + 4, new Vector3(right, button1_y, 0f), Vector3.one);
                Util.AddImageButtonMessage(bt, this, "OnComboPushed", UIButtonMessage.Trigger.OnClick);
                UIButton buttonCombo = bt;

                if (mGame.mOptions.UseNotification)
                {
                    mNotificationOff = false;
                    imageName = "button_notice_ON";
                }
                else
                {
                    mNotificationOff = true;
                    imageName = "button_notice_OFF";
                }

                bt = Util.CreateJellyImageButton("ButtonNotification", base.gameObject, image, Util.BUTTON_TYPE.NORMAL);
                Util.SetImageButtonInfo(bt, imageName, imageName, imageName, mBaseDepth + 4, new Vector3(left, button2_y, 0f), Vector3.one);
                Util.AddImageButtonMessage(bt, this, "OnNotificationPushed", UIButtonMessage.Trigger.OnClick);
                // Created in the bottom-left slot but moved to the top-right by the relayout
                // below.
                UIButton buttonNotification = bt;

                bt = Util.CreateJellyImageButton("ButtonHelp", base.gameObject, image, Util.BUTTON_TYPE.NORMAL);
                Util.SetImageButtonInfo(bt, "button_help", "button_help", "button_help", mBaseDepth + 4, new Vector3(center, button2_y, 0f), Vector3.one);
                Util.AddImageButtonMessage(bt, this, "OnHelpPushed", UIButtonMessage.Trigger.OnClick);
                UIButton buttonHelp = bt;

                bt = Util.CreateJellyImageButton("ButtonTerms", base.gameObject, image, Util.BUTTON_TYPE.NORMAL);
                Util.SetImageButtonInfo(bt, "button_agreement", "button_agreement", "button_agreement", mBaseDepth + 4, new Vector3(right, button2_y, 0f), Vector3.one);
                Util.AddImageButtonMessage(bt, this, "OnTermsPushed", UIButtonMessage.Trigger.OnClick);
                UIButton buttonAgreement = bt;

				// change ALL button position
                const float sideSpace = 200f;
                const float centerTopY = 69f;
                const float centerBottomY = -72f;
                // The relayout below overrides the first positions of the six buttons made so far.
                // It spreads four columns evenly between -200 and 200, one step being 400/3, about
                // 133.33.
                float centerLeftX = -sideSpace;

                buttonMusic.transform.localPosition = new Vector3(centerLeftX, centerTopY, 0);

                // -200 - (-400 / 3) = -200 + 133.33, so x is about -66.67.
                buttonSE.transform.localPosition = new Vector3(centerLeftX - ((centerLeftX - sideSpace) / 3), centerTopY, 0);

                // 200 - (-400 / -3) = 200 - 133.33, so x is about 66.67. The top row therefore
                // reads music, sound, combo, notice at y 69.
                buttonCombo.transform.localPosition = new Vector3(sideSpace - ((centerLeftX - sideSpace) / -3), centerTopY, 0);

                buttonNotification.transform.localPosition = new Vector3(sideSpace, centerTopY, 0);

                buttonHelp.transform.localPosition = new Vector3(centerLeftX, centerBottomY, 0);

                buttonAgreement.transform.localPosition = new Vector3(centerLeftX - ((centerLeftX - sideSpace) / 3), centerBottomY, 0);

                bt = Util.CreateJellyImageButton("ButtonPrivacy", base.gameObject, image, Util.BUTTON_TYPE.NORMAL);
                // Made after the relayout, so it is placed straight into the third bottom column,
                // x about 66.67 and y -72.
                Util.SetImageButtonInfo(bt, "button_privacypolicy", "button_privacypolicy", "button_privacypolicy", mBaseDepth + 4, new Vector3(sideSpace - ((centerLeftX - sideSpace) / -3), centerBottomY, 0), Vector3.one);
                Util.AddImageButtonMessage(bt, this, "OnPrivacyPushed", UIButtonMessage.Trigger.OnClick);

                bt = Util.CreateJellyImageButton("ButtonPrivacyOption", base.gameObject, image, Util.BUTTON_TYPE.NORMAL);
                Util.SetImageButtonInfo(bt, "button_privacy_options", "button_privacy_options", "button_privacy_options", mBaseDepth + 4, new Vector3(sideSpace, centerBottomY, 0), Vector3.one);
                Util.AddImageButtonMessage(bt, this, "OnPrivacyOptionPushed", UIButtonMessage.Trigger.OnClick);

                // With a null or empty opt-out URL the privacy-option button is disabled, and
                // OnPrivacyOptionPushed then returns before doing anything.
                if (string.IsNullOrEmpty(this.mGame.GameProfile.mGDPRSetting.mOptOutURL))
                {
                    bt.gameObject.GetComponent<JellyImageButton>().SetButtonEnable(false);
                }

                // The cancel button and the back key both end in OnCancelPushed.
                CreateCancelButton("OnCancelPushed");
            }

            break;
		}
	}

	/// <summary>
	/// Init the specified title, description and style.
	/// </summary>
	/// <param name='title'>
	/// Title.
	/// </param>
	/// <param name='desc'>
	/// Desc.
	/// </param>
	/// <param name='style'>
	/// Dialog style.
	/// </param>
	/// <param name='openSeEnable'>
	/// Whether the open sound is played.
	/// </param>
	public void Init( string title, string desc, OPTION_DIALOG_STYLE style, bool openSeEnable = true )
	{
		// Short overload that always uses MEDIUM size and also sets whether the open sound plays.
		Init(title , desc , style, DIALOG_SIZE.MEDIUM);
		SetOpenSeEnable(openSeEnable);
	}
	
	/// <summary>
	/// Only stores values; nothing is built until BuildDialog runs.
	/// </summary>
	public void Init( string title, string desc, OPTION_DIALOG_STYLE style, DIALOG_SIZE size )
	{
		this.mTitle = title;
		this.mDescription = desc;
		this.mStyle = style;
		this.mDialogSize = size;
	}
	
	/// <summary>
	/// Clicks are ignored while GetBusy is true. The graphic is chosen by reading the option back
	/// after ToggleBGM, not by inverting mBgmOff, so it follows the setting the game actually
	/// holds.
	/// </summary>
	public void OnBgmPushed(GameObject go)
	{
        if (GetBusy())
			return;
		
        mGame.ToggleBGM();

        mOptionChanged = true;
        mGame.PlaySe("SE_POSITIVE", -1);
        mSelectItem = SELECT_OPTION.BGM;

        string goImageName = string.Empty;

        if (mGame.mOptions.BGMEnable)
        {
            mBgmOff = false;
            goImageName = "button_music_ON";
        }
        else
        {
            mBgmOff = true;
            goImageName = "button_music_OFF";
        }

        // go must be the clicked button's GameObject carrying a UIButton, as wired in BuildDialog.
        Util.SetImageButtonGraphic(go.GetComponent<UIButton>(), goImageName, goImageName, goImageName);
    }
	
	public void OnSePushed( GameObject go )
	{
        if (GetBusy())
			return;
		
        mGame.ToggleSE();
        mOptionChanged = true;
        mGame.PlaySe("SE_POSITIVE", -1);
        mSelectItem = SELECT_OPTION.SE;

        string goImageName = string.Empty;

        if (mGame.mOptions.SEEnable)
        {
            mSeOff = false;
            goImageName = "button_sound_ON";
        }
        else
        {
            mSeOff = true;
            goImageName = "button_sound_OFF";
        }

        Util.SetImageButtonGraphic(go.GetComponent<UIButton>(), goImageName, goImageName, goImageName);
    }
	
	/// <summary>
	/// Same pattern as OnBgmPushed, but no flag field is updated.
	/// </summary>
	public void OnComboPushed( GameObject go )
	{
        if (GetBusy())
			return;
		
        mGame.ToggleComboCutIn();
        mOptionChanged = true;
        mGame.PlaySe("SE_POSITIVE", -1);
        mSelectItem = SELECT_OPTION.COMBO;

        string goImageName = string.Empty;

        if (mGame.mOptions.ComboCutIn)
        {
            goImageName = "button_combo_ON";
        }
        else
        {
            goImageName = "button_combo_OFF";
        }

        Util.SetImageButtonGraphic(go.GetComponent<UIButton>(), goImageName, goImageName, goImageName);
    }
	
	public void OnNotificationPushed( GameObject go)
	{
        if (GetBusy())
			return;
		
        mGame.ToggleNOTIFICATION();
        mOptionChanged = true;
        mGame.PlaySe("SE_POSITIVE", -1);
        mSelectItem = SELECT_OPTION.NOTIFICATION;

        string goImageName = string.Empty;

        if (mGame.mOptions.UseNotification)
        {
            mNotificationOff = false;
            goImageName = "button_notice_ON";
        }
        else
        {
            mNotificationOff = true;
            goImageName = "button_notice_OFF";
        }

        Util.SetImageButtonGraphic(go.GetComponent<UIButton>(), goImageName, goImageName, goImageName);
    }
	
	/// <summary>
	/// Opens nothing itself. HELP reaches the caller only through the callback in OnCloseFinished,
	/// and options are saved here if a toggle changed them.
	/// </summary>
	public void OnHelpPushed(GameObject go)
	{
        if (GetBusy())
			return;
		
        mGame.PlaySe("SE_POSITIVE", -1);
        mSelectItem = SELECT_OPTION.HELP;
        Close();
        if (mOptionChanged)
        {
            mGame.SaveOptions();
        }
    }
	
	/// <summary>
	/// Records EULA. Otherwise it behaves like OnHelpPushed.
	/// </summary>
	public void OnTermsPushed(GameObject go)
	{
        if (GetBusy())
			return;
		
        mGame.PlaySe("SE_POSITIVE", -1);
        mSelectItem = SELECT_OPTION.EULA;
        Close();
        if (mOptionChanged)
        {
            mGame.SaveOptions();
        }
    }

    public void OnPrivacyPushed(GameObject go)
    {
        if (GetBusy())
    		return;

        mGame.PlaySe("SE_POSITIVE", -1);
        mSelectItem = SELECT_OPTION.PRIVACY;
        Close();
        if (mOptionChanged)
        {
            mGame.SaveOptions();
        }
    }

    /// <summary>
    /// The enabled check runs before the busy check, so a disabled button never plays a sound or
    /// closes the dialog.
    /// </summary>
    public void OnPrivacyOptionPushed(GameObject go)
    {
        if (!go.GetComponent<JellyImageButton>().IsEnable())
        {
            return;
        }

        if (GetBusy())
            return;

        mGame.PlaySe("SE_POSITIVE", -1);
        mSelectItem = SELECT_OPTION.PRIVACY_OPTION;
        Close();
        if (mOptionChanged)
        {
            mGame.SaveOptions();
        }
    }

	/// <summary>
	/// The back key acts exactly like cancel: negative sound, MAP as the choice, and a save if
	/// anything changed.
	/// </summary>
	public override void OnBackKeyPress()
	{
		OnCancelPushed (null);
	}
	
	public void OnCancelPushed(GameObject go)
	{
        if (GetBusy())
			return;		
		
		// MAP is the value reported for cancel or back.
		mSelectItem = SELECT_OPTION.MAP;
		
		mGame.PlaySe( "SE_NEGATIVE", -1);
		Close();
        if (mOptionChanged)
        {
            mGame.SaveOptions();
        }
    }

    /// <summary>
    /// Resets the change flag once opening finishes, so only toggles made afterwards trigger a save
    /// on close.
    /// </summary>
    public override void OnOpenFinished()
    {
        base.OnOpenFinished();
        mOptionChanged = false;
    }

    /// <summary>
    /// The callback runs before the object is destroyed, so the caller can still read mBgmOff.
    /// </summary>
    public override void OnCloseFinished()
    {
        // コールバックを呼 び、自分を破棄する
        if (mCallback != null)
            mCallback(mSelectItem);

        // Destroyed only after the callback returns, so the callback can still read mBgmOff.
        Destroy(this.gameObject);
    }
	
	/// <summary>
	/// Holds a single callback; a later call replaces the earlier one.
	/// </summary>
	public void SetClosedCallback( OnDialogClosed callback )
	{
		mCallback = callback;
	}

}
