using UnityEngine;

/// <summary>
/// Shared helpers, mostly for creating and setting up UI objects.
/// </summary>
public static class Util
{
	public enum BUTTON_TYPE
	{
		NORMAL,
	}

	public static ScreenOrientation ScreenOrientation
	{
		get { return Screen.orientation; }
	}

	/// <summary>
	/// Returns the size of the screen in UI coordinates.
	/// </summary>
	public static Vector2 LogScreenSize()
	{
		return new Vector2(Screen.width, Screen.height);
	}

	public static GameObject CreateGameObject(string name, GameObject parent)
	{
		GameObject go = new GameObject(name);
		if (parent != null)
		{
			go.transform.parent = parent.transform;
		}
		return go;
	}

	public static UIAnchor CreateAnchor(string name, GameObject parent, UIAnchor.Side side, Camera camera)
	{
		UIAnchor anchor = CreateGameObject(name, parent).AddComponent<UIAnchor>();
		anchor.side = side;
		anchor.uiCamera = camera;
		return anchor;
	}

	public static UISprite CreateSprite(string name, GameObject parent, JALTAROImage atlas)
	{
		UISprite sprite = CreateGameObject(name, parent).AddComponent<UISprite>();
		sprite.atlas = atlas == null ? null : atlas.Atlas;
		return sprite;
	}

	public static void SetSpriteInfo(UISprite sprite, string spriteName, int depth, Vector3 pos, Vector3 scale, bool flip = false, UIWidget.Pivot pivot = UIWidget.Pivot.Center)
	{
		sprite.spriteName = spriteName;
		sprite.depth = depth;
		sprite.transform.localPosition = pos;
		sprite.transform.localScale = scale;
		sprite.flip = flip ? UIBasicSprite.Flip.Horizontally : UIBasicSprite.Flip.Nothing;
		sprite.pivot = pivot;
	}

	/// <summary>
	/// Creates an image button that wobbles: a sprite with a JellyImageButton and a UIButton,
	/// which is returned.
	/// </summary>
	public static UIButton CreateJellyImageButton(string name, GameObject parent, JALTAROImage atlas, BUTTON_TYPE type = BUTTON_TYPE.NORMAL)
	{
		UISprite sprite = CreateSprite(name, parent, atlas);
		sprite.gameObject.AddComponent<JellyImageButton>();
		return sprite.gameObject.AddComponent<UIButton>();
	}

	public static void SetImageButtonInfo(UIButton button, string normal, string pressed, string hover, int depth, Vector3 pos, Vector3 scale)
	{
		SetImageButtonGraphic(button, normal, pressed, hover);
		button.GetComponent<UISprite>().depth = depth;
		button.transform.localPosition = pos;
		button.transform.localScale = scale;
	}

	/// <summary>
	/// Changes the button's sprites for the normal, pressed and hover states.
	/// </summary>
	public static void SetImageButtonGraphic(UIButton button, string normal, string pressed, string hover)
	{
		button.normalSprite = normal;
		button.pressedSprite = pressed;
		button.hoverSprite = hover;
		button.GetComponent<UISprite>().spriteName = normal;
	}

	/// <summary>
	/// Makes the button call functionName on target's game object when the given trigger happens.
	/// </summary>
	public static void AddImageButtonMessage(UIButton button, MonoBehaviour target, string functionName, UIButtonMessage.Trigger trigger)
	{
		UIButtonMessage message = button.gameObject.AddComponent<UIButtonMessage>();
		message.target = target.gameObject;
		message.functionName = functionName;
		message.trigger = trigger;
	}

	public static UILabel CreateLabel(string name, GameObject parent, UIFont font)
	{
		UILabel label = CreateGameObject(name, parent).AddComponent<UILabel>();
		label.bitmapFont = font;
		return label;
	}

	/// <summary>
	/// Sets the label's text, depth, position, font size, letter and line spacing, and pivot.
	/// </summary>
	public static void SetLabelInfo(UILabel label, string text, int depth, Vector3 pos, int fontSize, int spacingX, int spacingY, UIWidget.Pivot pivot)
	{
		label.text = text;
		label.depth = depth;
		label.transform.localPosition = pos;
		label.fontSize = fontSize;
		label.spacingX = spacingX;
		label.spacingY = spacingY;
		label.pivot = pivot;
	}

	/// <summary>
	/// Returns the localized text for key with args filled in.
	/// </summary>
	public static string MakeLText(string key, params object[] args)
	{
		return string.Format(Localization.Get(key), args);
	}

	/// <summary>
	/// Creates an image button that does not wobble, for tabs and the like.
	/// </summary>
	public static UIButton CreateImageButton(string name, GameObject parent, JALTAROImage atlas)
	{
		return CreateSprite(name, parent, atlas).gameObject.AddComponent<UIButton>();
	}

	public static void SetImageButtonColor(UIButton button, Color color)
	{
		button.GetComponent<UISprite>().color = color;
	}

	public static void SetLabelText(UILabel label, string text)
	{
		label.text = text;
	}
}
