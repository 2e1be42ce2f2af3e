// Stand-in for Unity's immediate-mode GUI: what OnGUI draws in a frame is kept as text for `screen`.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum TextAnchor
	{
		UpperLeft,
		UpperCenter,
		MiddleCenter,
	}

	public class GUIStyleState
	{
		public Color textColor;
		public Texture2D background;
	}

	public class GUIStyle
	{
		public GUIStyleState normal = new GUIStyleState();
		public Vector2 contentOffset;
		public int fontSize;
		public TextAnchor alignment;
		public bool wordWrap;
		public bool stretchWidth;
	}

	public class GUIContent
	{
		public string text;

		public GUIContent(string text)
		{
			this.text = text;
		}
	}

	public static class GUI
	{
		/// <summary>The boxes drawn by OnGUI in the last frame.</summary>
		public static List<string> Drawn { get; } = new List<string>();

		public static void Box(Rect position, GUIContent content, GUIStyle style)
		{
			Drawn.Add(content.text);
		}
	}
}
