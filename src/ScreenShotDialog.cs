using System.IO;
using UnityEngine;

/// <summary>
/// Shows a screenshot that was taken.
/// </summary>
public class ScreenShotDialog : DialogBase
{
	// コールバック
	public delegate void OnDialogClosed();

	private OnDialogClosed mCallback;

	/// <summary>
	/// The path of the PNG file to show. Set it before the dialog is built.
	/// </summary>
	public string Path { get; set; }

	public override void BuildDialog()
	{
		InitDialogFrame(DIALOG_SIZE.LARGE, DIALOG_STYLE.TITLED, Localization.Get("ScreenShot_Title"));
		Texture2D tex = new Texture2D(1, 1);
		if (tex.LoadImage(File.ReadAllBytes(Path)))
		{
			UITexture texture = Util.CreateGameObject("ScreenShot", gameObject).AddComponent<UITexture>();
			texture.depth = mBaseDepth + 2;
			texture.mainTexture = tex;
			texture.SetDimensions(tex.width / 4, tex.height / 4);
		}
		CreateCancelButton("OnClosePushed");
	}

	public void OnClosePushed(GameObject go)
	{
		if (GetBusy())
			return;
		Close();
	}

	public override void OnBackKeyPress()
	{
		OnClosePushed(null);
	}

	public override void OnCloseFinished()
	{
		if (mCallback != null)
		{
			mCallback();
		}
	}

	public void SetClosedCallback(OnDialogClosed callback)
	{
		mCallback = callback;
	}
}
