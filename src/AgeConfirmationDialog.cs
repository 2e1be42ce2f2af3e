/*
 * Collects a date of birth from three slider rows for year, month and day, which start at
 * 2000-01-01. OK turns them into a "yyyyMMdd" string and starts the close motion, and the callback
 * gets that string only once the motion has ended.
 */
using UnityEngine;

/// <summary>
/// Age check. Asks for the date of birth and returns it as a "yyyyMMdd" string.
/// It has no close button and ignores the back key, so it only closes through OK.
/// </summary>
public class AgeConfirmationDialog : DialogBase
{
	// コールバック
	public delegate void OnDialogClosed(string birthday);

	private OnDialogClosed mCallback;
	private string mBirthday;
	private DebugDialogParam mYear;
	private DebugDialogParam mMonth;
	private DebugDialogParam mDay;

	public override void BuildDialog()
	{
		InitDialogFrame(DIALOG_SIZE.MEDIUM, DIALOG_STYLE.TITLED, Localization.Get("AgeConfirmation_Title"));
		// The year runs from 1900 to the current year; the fast buttons move it by 10.
		mYear = CreateRow("Year", 2000, 1900, System.DateTime.Now.Year, 100);
		mMonth = CreateRow("Month", 1, 1, 12, 30);
		mDay = CreateRow("Day", 1, 1, 31, -40);
		UIButton button = Util.CreateJellyImageButton("ButtonOK", gameObject, ResourceManager.LoadImage("HUD").Image);
		Util.SetImageButtonInfo(button, "LC_button_ok", "LC_button_ok", "LC_button_ok", mBaseDepth + 3, new Vector3(0, -130, 0), Vector3.one);
		Util.AddImageButtonMessage(button, this, "OnOKPushed", UIButtonMessage.Trigger.OnClick);
	}

	private DebugDialogParam CreateRow(string name, float value, float min, float max, float y)
	{
		DebugDialogParam row = Util.CreateGameObject(name, gameObject).AddComponent<DebugDialogParam>();
		row.Init(Localization.Get("AgeConfirmation_" + name), value, 1, min, max, 10);
		row.transform.localPosition = new Vector3(0, y, 0);
		return row;
	}

	public void OnOKPushed(GameObject go)
	{
		// The busy check ignores OK during the open and close motions, so the date can't be
		// rebuilt or Close started twice.
		if (GetBusy())
			return;
		// For example, 1995, 3 and 7 give "19950307".
		mBirthday = string.Format("{0:0000}{1:00}{2:00}", mYear.mParamValue, mMonth.mParamValue, mDay.mParamValue);
		Close();
	}

	public override void OnCloseFinished()
	{
		if (mCallback != null)
		{
			mCallback(mBirthday);
		}
		Destroy(gameObject);
	}

	public void SetClosedCallback(OnDialogClosed callback)
	{
		mCallback = callback;
	}
}
