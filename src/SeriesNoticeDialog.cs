/*
 * Shows a large dialog for one series. BuildDialog requests a banner named from the series prefix
 * at the profile's base URL, and the banner is added as a texture if it arrives. Update moves
 * mState from OPEN to WAIT once the dialog is no longer busy, and in WAIT the back key counts as a
 * negative answer. The only button, made by CreateCancelButton, answers POSITIVE. When closing
 * finishes, the callback receives the answer and the series. Init must set the series before
 * BuildDialog.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Series notice dialog.
/// </summary>	
public class SeriesNoticeDialog : DialogBase
{
	// コールバック
	public delegate void OnDialogClosed(SELECT_ITEM i, Def.SERIES a_series);
	
	// 選択肢
	public enum SELECT_ITEM
	{
		POSITIVE,
		NEGATIVE,
	};

	public enum STATE
	{
		OPEN,
		CLOSE,
		WAIT,
	};

	#region DATAMEMBER
	private SELECT_ITEM mSelectItem;
	private Def.SERIES mSeries;

	private LinkBannerRequest mLinkBannerReq;
	
	private OnDialogClosed mCallback;

	/// <summary>
	/// Starts in OPEN. Update is the only code shown that changes it.
	/// </summary>
	private StatusManager<STATE> mState = new StatusManager<STATE>(STATE.OPEN);
	#endregion

	public override void Start()
	{
		base.Start();
	}

	public override void Update()
	{
		base.Update();
		
		// CLOSE is never entered, so the back key is handled only in WAIT.
		switch(mState.GetStatus())
		{
		case STATE.OPEN:
			if(GetBusy() == false)
			{
				mState.Change(STATE.WAIT);
			}
			break;

		case STATE.CLOSE:
			break;
		
		case STATE.WAIT:
			// The back key is polled each frame only in WAIT, so presses during opening are
			// ignored here.
			if (mGame.mBackKeyTrg)
			{
				OnBackKeyPress();
			}
			break;
		}
		
		mState.Update();
	}
	
	public void Init( Def.SERIES a_series)
	{
		mSeries = a_series;
	}

	public override void BuildDialog()
	{
		JALTAROImage image = ResourceManager.LoadImage("HUD").Image;

		// LinkBanner からバナー画像を取ってくる
		mLinkBannerReq = new LinkBannerRequest();
		
		LinkBannerDetail bannerDetail = new LinkBannerDetail();
		bannerDetail.FileName = string.Format("series_{0}.png", Def.SeriesPrefix[mSeries]);
		
		LinkBannerSetting bannerSetting = new LinkBannerSetting();
		
		bannerSetting.BaseURL	= mGame.mGameProfile.LinkBannerBaseURL;
		bannerSetting.BannerList.Add(bannerDetail);

		// The banner arrives asynchronously through OnGetComplete_LinkBanner, after the frame and
		// button below are built.
		LinkBannerManager.Instance.GetLinkBannerRequest(mLinkBannerReq, bannerSetting, OnGetComplete_LinkBanner, false);
		
		int capacity = 0;
		int height = 0;
		InitDialogFrame( DIALOG_SIZE.LARGE , null , null , capacity, height );
        // The cancel-styled button is wired to the positive handler. A negative answer comes only
        // from the back key.
        CreateCancelButton("OnPositivePushed");

        SetLayout(Util.ScreenOrientation);
	}
	
	/// <summary>
	/// Only the first entry is used. A null or empty list, or a null texture, leaves the dialog
	/// without a banner. The banner is sized to the texture's own pixel width and height.
	/// </summary>
	public void OnGetComplete_LinkBanner(List<LinkBannerInfo> aBannerList)
    {
    	if (aBannerList == null)
    	{
    		return;
    	}
		if (aBannerList.Count == 0)
    	{
    		return;
    	}
    		
		Texture2D tex = aBannerList[0].banner;
		if (tex != null)
		{
			UITexture texture = Util.CreateGameObject("Banner", this.gameObject).AddComponent<UITexture>();
			texture.depth = mBaseDepth + 2;
			texture.mainTexture = tex;
			texture.SetDimensions(tex.width, tex.height);
		}
	}
	
	public override void OnScreenChanged( ScreenOrientation o )
	{
		if (GetBusy())
			return;
		
		SetLayout(o);
	}
	
	void SetLayout(ScreenOrientation o)
	{
    }
	
	public override void OnOpenFinished()
    {
    }
	
	public override void OnCloseFinished()
    {
        // コールバックを呼び、自分を破棄する
        if (mCallback != null)
			mCallback(mSelectItem, mSeries);

        Destroy(this.gameObject);
    }
	
	public override void OnBackKeyPress()
	{
		OnNegativePushed (null);
	}
	
	public void OnPositivePushed(GameObject go)
	{
		if (GetBusy())
			return;
		
		mGame.PlaySe( "SE_POSITIVE" , -1);
		
		mSelectItem = SELECT_ITEM.POSITIVE;
		Close();
	}
	
    public void OnNegativePushed(GameObject go)
    {
        if (GetBusy())
			return;

		mGame.PlaySe( "SE_NEGATIVE" , -1);

		mSelectItem = SELECT_ITEM.NEGATIVE;
        Close();
    }
	
	public void SetCallback( OnDialogClosed callback )
	{
		mCallback = callback;
	}

}
