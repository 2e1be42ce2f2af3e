using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// ダイアログの基底。開く時に BuildResource、BuildDialog の順に作り、ぷるんと開く。
/// 開閉中は GetBusy が真になり、入力を受け付けない。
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
	/// ダイアログの入力の状態（WAIT の間は子のダイアログなどを待つ）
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
	/// 開いているダイアログ（新しいものが最後）。バックキーは一番上のダイアログにだけ届く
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
	/// 開く時に羽のパーティクルを出すか
	/// </summary>
	protected bool mParticleFeather = true;

	private bool mBusy;
	private bool mOpenSeEnable = true;
	private UILabel mGemLabel;

	/// <summary>
	/// このダイアログがぶら下がっているオブジェクト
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
	/// BuildDialog の前に読み込むリソース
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
	/// 閉じ終わった時。派生先でコールバックを呼び、自分を破棄する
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
	/// 閉じる要求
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
	/// ダイアログの枠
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
	/// タイトル付きの枠
	/// </summary>
	protected void InitDialogFrame(DIALOG_SIZE a_size, DIALOG_STYLE a_style, string a_title)
	{
		InitDialogFrame(a_size, a_style, a_title, true, 0, 0);
	}

	/// <summary>
	/// タイトル付きの枠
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
	/// 枠の閉じるボタン。押すと a_callback の名前のメソッドを呼ぶ
	/// </summary>
	protected void CreateCancelButton(string a_callback)
	{
		UIButton button = Util.CreateJellyImageButton("CancelButton", gameObject, ResourceManager.LoadImage("HUD").Image);
		Util.SetImageButtonInfo(button, "button_close", "button_close", "button_close", mBaseDepth + 6, new Vector3(240, 290, 0), Vector3.one);
		Util.AddImageButtonMessage(button, this, a_callback, UIButtonMessage.Trigger.OnClick);
	}

	/// <summary>
	/// 所持ジェムの窓。表示中は毎フレーム残高を映す
	/// </summary>
	protected void CreateGemWindow(bool a_underFrame)
	{
		UISprite window = Util.CreateSprite("GemWindow", gameObject, ResourceManager.LoadImage("HUD").Image);
		Util.SetSpriteInfo(window, "gem_window", mBaseDepth + 5, new Vector3(-150, a_underFrame ? -360 : 360, 0), Vector3.one, false);
		mGemLabel = Util.CreateLabel("GemCount", window.gameObject, GameMain.LoadFont());
		Util.SetLabelInfo(mGemLabel, mGame.mPlayer.Dollar.ToString(), mBaseDepth + 6, new Vector3(20, 0, 0), 26, 0, 0, UIWidget.Pivot.Right);
	}

	/// <summary>
	/// 説明文の文字の見た目（縁取り）
	/// </summary>
	public static void SetDialogLabelEffect2(UILabel a_label)
	{
		a_label.color = Def.DEFAULT_MESSAGE_COLOR;
		a_label.effectStyle = UILabel.Effect.Outline;
	}
}
