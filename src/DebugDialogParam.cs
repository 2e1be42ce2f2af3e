using UnityEngine;

/// <summary>
/// One row of the debug menu. It has a label and one of a button, a toggle or a slider.
/// After a push or a value change, IsChanged stays true until DoProcess is called.
/// </summary>
public class DebugDialogParam : MonoBehaviour
{
	public float mParamValue;
	public bool mToggle;
	public UILabel mDesc;

	private UILabel mValueLabel;
	private bool mIsToggle;
	private bool mIsButton;
	private bool mPushed;
	private float mStep;
	private float mFastStep;
	private float mMin;
	private float mMax;

	public bool IsChanged { get; private set; }

	/// <summary>
	/// Makes the row a button. Its value is shown next to it unless it is 0.
	/// </summary>
	public void Init(string desc, float value)
	{
		mIsButton = true;
		InitRow(desc, value);
		CreateButton("Button", "OnButtonPushed", 150);
	}

	/// <summary>
	/// Makes the row a toggle.
	/// </summary>
	public void Init(string desc, bool toggle)
	{
		mIsToggle = true;
		InitRow(desc, toggle ? 1 : 0);
		CreateButton("Toggle", "OnButtonPushed", 150);
	}

	/// <summary>
	/// Makes the row a slider. Minus and plus move it by step between min and max.
	/// A step of 0 only shows the value.
	/// </summary>
	public void Init(string desc, float value, float step, float min, float max)
	{
		InitRow(desc, value);
		SetRange(value, step, min, max);
		if (step != 0)
		{
			CreateButton("Minus", "OnMinusPushed", 100);
			CreateButton("Plus", "OnPlusPushed", 200);
		}
	}

	/// <summary>
	/// Makes the row a slider that also has buttons moving it by fastStep.
	/// </summary>
	public void Init(string desc, float value, float step, float min, float max, float fastStep)
	{
		Init(desc, value, step, min, max);
		mFastStep = fastStep;
		CreateButton("FastMinus", "OnFastMinusPushed", 50);
		CreateButton("FastPlus", "OnFastPlusPushed", 250);
	}

	private void InitRow(string desc, float value)
	{
		UIFont font = GameMain.LoadFont();
		mDesc = Util.CreateLabel("Desc", gameObject, font);
		Util.SetLabelInfo(mDesc, desc, 60, new Vector3(-250, 0, 0), 20, 0, 0, UIWidget.Pivot.Left);
		mValueLabel = Util.CreateLabel("Value", gameObject, font);
		Util.SetLabelInfo(mValueLabel, string.Empty, 60, new Vector3(150, 0, 0), 20, 0, 0, UIWidget.Pivot.Center);
		SetValue(value);
	}

	private void CreateButton(string name, string callback, float x)
	{
		UIButton button = Util.CreateImageButton(name, gameObject, ResourceManager.LoadImage("HUD").Image);
		Util.SetImageButtonInfo(button, "button_debug_" + name, "button_debug_" + name, "button_debug_" + name, 61, new Vector3(x, 0, 0), Vector3.one);
		Util.AddImageButtonMessage(button, this, callback, UIButtonMessage.Trigger.OnClick);
	}

	/// <summary>
	/// A page may write mParamValue directly, so the value is shown again every frame.
	/// </summary>
	void Update()
	{
		ShowValue();
	}

	public void OnButtonPushed(GameObject go)
	{
		mPushed = true;
		IsChanged = true;
		if (mIsToggle)
		{
			mToggle = !mToggle;
			ShowValue();
		}
	}

	public void OnMinusPushed(GameObject go)
	{
		Move(-mStep);
	}

	public void OnPlusPushed(GameObject go)
	{
		Move(mStep);
	}

	public void OnFastMinusPushed(GameObject go)
	{
		Move(-mFastStep);
	}

	public void OnFastPlusPushed(GameObject go)
	{
		Move(mFastStep);
	}

	private void Move(float delta)
	{
		float value = System.Math.Clamp(mParamValue + delta, mMin, mMax);
		if (value != mParamValue)
		{
			SetValue(value);
			IsChanged = true;
		}
	}

	/// <summary>
	/// Returns true once after a push, then false until the next push.
	/// </summary>
	public bool CheckPushed()
	{
		bool pushed = mPushed;
		mPushed = false;
		return pushed;
	}

	/// <summary>
	/// Undoes the push, turning a toggle OFF.
	/// </summary>
	public void Unpushed()
	{
		mPushed = false;
		mToggle = false;
		ShowValue();
	}

	public void DoProcess()
	{
		IsChanged = false;
	}

	public void SetRange(float value, float step, float min, float max)
	{
		mStep = step;
		mMin = min;
		mMax = max;
		SetValue(value);
	}

	public void SetValue(float value)
	{
		mParamValue = value;
		mToggle = mIsToggle ? value != 0 : mToggle;
		ShowValue();
	}

	public void SetDesc(string desc)
	{
		mDesc.text = desc;
	}

	private void ShowValue()
	{
		mValueLabel.text = mIsToggle ? (mToggle ? "ON" : "OFF") : mIsButton && mParamValue == 0 ? string.Empty : mParamValue.ToString("0.##");
	}
}
