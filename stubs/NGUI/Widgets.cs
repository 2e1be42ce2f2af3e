// Stand-in for the NGUI widgets: they keep what they are set to; nothing is drawn.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public enum Pivot
	{
		TopLeft,
		Top,
		TopRight,
		Left,
		Center,
		Right,
		BottomLeft,
		Bottom,
		BottomRight,
	}

	public Pivot pivot { get; set; } = Pivot.Center;
	public int depth { get; set; }
	public int width { get; set; } = 100;
	public int height { get; set; } = 100;
	public Color color { get; set; } = Color.white;

	public void SetDimensions(int w, int h)
	{
		width = w;
		height = h;
	}
}

public class UIBasicSprite : UIWidget
{
	public enum Type
	{
		Simple,
		Sliced,
		Tiled,
		Filled,
	}

	public enum Flip
	{
		Nothing,
		Horizontally,
		Vertically,
		Both,
	}

	public Type type { get; set; }
	public Flip flip { get; set; }
}

public class UISprite : UIBasicSprite
{
	public UIAtlas atlas { get; set; }
	public string spriteName { get; set; }
}

public class UITexture : UIBasicSprite
{
	public Texture mainTexture { get; set; }
}

public class UILabel : UIWidget
{
	public enum Overflow
	{
		ShrinkContent,
		ClampContent,
		ResizeFreely,
		ResizeHeight,
	}

	public enum Effect
	{
		None,
		Shadow,
		Outline,
	}

	public string text { get; set; }
	public int fontSize { get; set; }
	public Overflow overflowMethod { get; set; }
	public UIFont bitmapFont { get; set; }
	public Effect effectStyle { get; set; }
	public int spacingX { get; set; }
	public int spacingY { get; set; }
}

/// <summary>An atlas of blank placeholder sprites: every sprite has the same size.</summary>
public class UIAtlas
{
	public const int PLACEHOLDER_SIZE = 64;

	public UIAtlas(string name)
	{
		this.name = name;
	}

	public string name { get; private set; }

	public UISpriteData GetSprite(string spriteName)
	{
		// Any name, even one the atlas lacks, gives a 64-pixel sprite here. NGUI's UIAtlas returns
		// null for a name it does not hold.
		return new UISpriteData { name = spriteName, width = PLACEHOLDER_SIZE, height = PLACEHOLDER_SIZE };
	}
}

public class UISpriteData
{
	public string name;
	public int width;
	public int height;
	public int paddingLeft;
	public int paddingRight;
	public int paddingTop;
	public int paddingBottom;
}

public class UIFont
{
}

public class UIAnchor : MonoBehaviour
{
	public enum Side
	{
		BottomLeft,
		Left,
		TopLeft,
		Top,
		TopRight,
		Right,
		BottomRight,
		Bottom,
		Center,
	}

	public Side side;
	public Camera uiCamera;
}

public static class NGUITools
{
	public static bool GetActive(GameObject go)
	{
		return go != null && go.activeSelf;
	}

	public static void SetActive(GameObject go, bool state)
	{
		go.SetActive(state);
	}
}

/// <summary>Scrolls its content: the list's cells are its children and move with its offset.</summary>
public class UIScrollView : MonoBehaviour
{
	public enum Movement
	{
		Horizontal,
		Vertical,
		Unrestricted,
		Custom,
	}

	public Movement movement;
}

public class UIDragScrollView : MonoBehaviour
{
	public UIScrollView scrollView;
}

/// <summary>Lays out its children in cells of this size.</summary>
public class UIGrid : MonoBehaviour
{
	/// <summary>
	/// Nothing is laid out in this stub, which has no Reposition. NGUI's UIGrid places its children
	/// in cells.
	/// </summary>
	public float cellWidth;
	public float cellHeight;
}
