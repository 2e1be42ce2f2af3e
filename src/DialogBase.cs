using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Base class for dialogs. Opening runs BuildResource, then BuildDialog, then a jelly scale-in.
/// GetBusy is true while the dialog opens or closes, and the dialog takes no input then.
/// </summary>
public class DialogBase : MonoBehaviour
{
	public enum DIALOG_SIZE
	{
		SMALL,
		MEDIUM,
		LARGE,
		XLARGE,
	}

	/// <summary>
	/// The dialog's input state. In WAIT it is waiting on something, such as a child dialog.
	/// </summary>
	public enum BASE_STATE
	{
		MAIN,
		WAIT,
	}

	public enum DIALOG_STYLE
	{
		NORMAL,
		TITLED,
		TUXEDTITLED,
	}

	/// <summary>
	/// The open dialogs, newest last. The back key reaches only the topmost dialog.
	/// </summary>
	private static List<DialogBase> mOpenDialogs = new List<DialogBase>();

	protected GameMain mGame;
	protected int mBaseDepth = 50;
	protected float mJellyDialogOpenSpeed = 0.2f;
	protected float mJellyDialogCloseSpeed = 0.2f;
	protected float mJellyDelayTime = 0.0f;
	protected JellyMotion mJelly;
	protected StatusManager<BASE_STATE> mBaseState = new StatusManager<BASE_STATE>(BASE_STATE.MAIN);
	protected Def.DIALOG_PRODUCT mJellyflg;
	/// <summary>
	/// Whether feather particles are shown when the dialog opens.
	/// </summary>
	protected bool mParticleFeather = true;

	private bool mBusy;
	private bool mOpenSeEnable = true;
	private UILabel mGemLabel;

	/// <summary>
	/// The object this dialog hangs under: its parent, or the dialog itself when it has none.
	/// </summary>
	protected GameObject ParentGameObject
	{
		get { return transform.parent == null ? gameObject : transform.parent.gameObject; }
	}

	public virtual void Awake()
	{
		mGame = SingletonMonoBehaviour<GameMain>.Instance;
		mOpenDialogs.Add(this);
	}

	public virtual void Start()
	{
		StartCoroutine(OpenSequence());
	}

	public virtual void Update()
	{
		mBaseState.Update();
		if (mGemLabel != null)
		{
			mGemLabel.text = mGame.mPlayer.Dollar.ToString();
		}
		if (!mBusy && mGame.mBackKeyTrg && mOpenDialogs[mOpenDialogs.Count - 1] == this)
		{
			OnBackKeyPress();
		}
	}

	public virtual void OnDestroy()
	{
		mOpenDialogs.Remove(this);
	}

	private IEnumerator OpenSequence()
	{
		mBusy = true;
		mJelly = new JellyMotion(mJellyDelayTime, mJellyDialogOpenSpeed, false);
		transform.localScale = Vector3.zero;
		yield return BuildResource();
		BuildDialog();
		if (mOpenSeEnable)
		{
			mGame.PlaySe("SE_DIALOG_OPEN", -1);
		}
		yield return Move(mJelly);
		mBusy = false;
		OnOpenFinished();
	}

	private IEnumerator Move(JellyMotion a_jelly)
	{
		while (!a_jelly.IsMoveFinished())
		{
			float scale = a_jelly.Update(Time.deltaTime);
			transform.localScale = new Vector3(scale, scale, 1.0f);
			yield return 0;
		}
	}

	private IEnumerator CloseSequence()
	{
		mBusy = true;
		mJelly = new JellyMotion(0.0f, mJellyDialogCloseSpeed, true);
		yield return Move(mJelly);
		OnCloseFinished();
	}

	/// <summary>
	/// Loads the resources the dialog needs. Runs before BuildDialog when the dialog opens.
	/// </summary>
	public virtual IEnumerator BuildResource()
	{
		yield break;
	}

	public virtual void BuildDialog()
	{
	}

	public virtual void OnOpenFinished()
	{
	}

	/// <summary>
	/// Called when closing has ended. Overrides call their callback; the dialog destroys itself.
	/// </summary>
	public virtual void OnCloseFinished()
	{
		Destroy(gameObject);
	}

	public virtual void OnBackKeyPress()
	{
	}

	public virtual void OnScreenChanged(ScreenOrientation o)
	{
	}

	/// <summary>
	/// Asks the dialog to close. The close motion starts, and OnCloseFinished follows it.
	/// </summary>
	public virtual void Close()
	{
		StartCoroutine(CloseSequence());
	}

	public bool GetBusy()
	{
		return mBusy;
	}

	public void SetBaseDepth(int a_depth)
	{
		mBaseDepth = a_depth;
	}

	public void SetOpenSeEnable(bool a_enable)
	{
		mOpenSeEnable = a_enable;
	}

	/// <summary>
	/// Creates the dialog frame, sized by a_size with a_height added to its height.
	/// </summary>
	protected void InitDialogFrame(DIALOG_SIZE a_size, string a_frameImage, string a_frameName, int a_capacity, int a_height)
	{
		UISprite frame = Util.CreateSprite("DialogFrame", gameObject, ResourceManager.LoadImage("HUD").Image);
		Util.SetSpriteInfo(frame, a_frameImage ?? "instruction_panel", mBaseDepth, Vector3.zero, Vector3.one, false);
		frame.type = UIBasicSprite.Type.Sliced;
		int width = a_size == DIALOG_SIZE.SMALL ? 400 : a_size == DIALOG_SIZE.MEDIUM ? 500 : 560;
		int height = a_size == DIALOG_SIZE.SMALL ? 300 : a_size == DIALOG_SIZE.MEDIUM ? 420 : a_size == DIALOG_SIZE.LARGE ? 640 : 900;
		frame.SetDimensions(width, height + a_height);
	}

	/// <summary>
	/// Creates the dialog frame with a title.
	/// </summary>
	protected void InitDialogFrame(DIALOG_SIZE a_size, DIALOG_STYLE a_style, string a_title)
	{
		InitDialogFrame(a_size, a_style, a_title, true, 0, 0);
	}

	/// <summary>
	/// Creates the dialog frame with a title.
	/// </summary>
	protected void InitDialogFrame(DIALOG_SIZE a_size, DIALOG_STYLE a_style, string a_title, bool a_titleBar, int a_capacity, int a_height)
	{
		InitDialogFrame(a_size, null, null, a_capacity, a_height);
		if (a_title != null)
		{
			InitDialogTitle(a_title, null, null, a_capacity, a_height);
		}
	}

	protected void InitDialogTitle(string a_title, string a_titleImageName, string a_iconImageName, int a_capacity, int a_height)
	{
		UILabel label = Util.CreateLabel("Title", gameObject, GameMain.LoadFont());
		Util.SetLabelInfo(label, a_title, mBaseDepth + 2, new Vector3(0, 280 + a_height / 2, 0), 38, 0, 0, UIWidget.Pivot.Center);
	}

	/// <summary>
	/// Creates the frame's close button. Pressing it calls the method named a_callback.
	/// </summary>
	protected void CreateCancelButton(string a_callback)
	{
		UIButton button = Util.CreateJellyImageButton("CancelButton", gameObject, ResourceManager.LoadImage("HUD").Image);
		Util.SetImageButtonInfo(button, "button_close", "button_close", "button_close", mBaseDepth + 6, new Vector3(240, 290, 0), Vector3.one);
		Util.AddImageButtonMessage(button, this, a_callback, UIButtonMessage.Trigger.OnClick);
	}

	/// <summary>
	/// Creates the gem window, which shows the player's gem balance and refreshes it every frame.
	/// </summary>
	protected void CreateGemWindow(bool a_underFrame)
	{
		UISprite window = Util.CreateSprite("GemWindow", gameObject, ResourceManager.LoadImage("HUD").Image);
		Util.SetSpriteInfo(window, "gem_window", mBaseDepth + 5, new Vector3(-150, a_underFrame ? -360 : 360, 0), Vector3.one, false);
		mGemLabel = Util.CreateLabel("GemCount", window.gameObject, GameMain.LoadFont());
		Util.SetLabelInfo(mGemLabel, mGame.mPlayer.Dollar.ToString(), mBaseDepth + 6, new Vector3(20, 0, 0), 26, 0, 0, UIWidget.Pivot.Right);
	}

	/// <summary>
	/// Gives a description label its look: the default message color with an outline.
	/// </summary>
	public static void SetDialogLabelEffect2(UILabel a_label)
	{
		a_label.color = Def.DEFAULT_MESSAGE_COLOR;
		a_label.effectStyle = UILabel.Effect.Outline;
	}
}
