// Stand-in for NGUI's buttons and click delivery: a click reaches every component of the touched object unless its button is disabled.
using UnityEngine;

public class UIButton : MonoBehaviour
{
	public bool isEnabled { get; set; } = true;
	public Color defaultColor { get; set; } = Color.white;
	public Color disabledColor { get; set; } = Color.gray;
	public Color hover = Color.white;
	public Color pressed = Color.white;
	public string normalSprite;

	/// <summary>Tints the button's widget with the colour of its state.</summary>
	public void UpdateColor(bool instant)
	{
		UIWidget widget = GetComponent<UIWidget>();
		if (widget != null)
		{
			widget.color = isEnabled ? defaultColor : disabledColor;
		}
	}
	public string pressedSprite;
	public string hoverSprite;
}

public class UIButtonMessage : MonoBehaviour
{
	public enum Trigger
	{
		OnClick,
		OnPress,
		OnRelease,
	}

	public GameObject target;
	public string functionName;
	public Trigger trigger = Trigger.OnClick;

	void OnClick()
	{
		if (enabled && trigger == Trigger.OnClick)
		{
			(target ?? gameObject).SendMessage(functionName, gameObject);
		}
	}
}

public static class UICamera
{
	/// <summary>Delivers a touch on the object, as NGUI does when it is tapped.</summary>
	public static void Click(GameObject go)
	{
		UIButton button = go.GetComponent<UIButton>();
		if (button != null && !button.isEnabled)
		{
			return;
		}
		go.SendMessage("OnClick");
	}
}
