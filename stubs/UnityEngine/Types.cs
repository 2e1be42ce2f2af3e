// Stand-in for the Unity engine's value types, time, input, screen, log and yield instructions.
using System;
using System.IO;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x;
		public float y;

		public Vector2(float x, float y)
		{
			this.x = x;
			this.y = y;
		}

		public static Vector2 zero
		{
			get { return new Vector2(0, 0); }
		}

		public override string ToString()
		{
			return string.Format("({0:0.#}, {1:0.#})", x, y);
		}
	}

	public struct Vector3
	{
		public float x;
		public float y;
		public float z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public Vector3(float x, float y) : this(x, y, 0.0f)
		{
		}

		public static Vector3 zero
		{
			get { return new Vector3(0, 0, 0); }
		}

		public static Vector3 one
		{
			get { return new Vector3(1, 1, 1); }
		}

		public static Vector3 operator +(Vector3 a, Vector3 b)
		{
			return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public static Vector3 operator -(Vector3 a, Vector3 b)
		{
			return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		}

		public static Vector3 operator *(Vector3 a, float d)
		{
			return new Vector3(a.x * d, a.y * d, a.z * d);
		}

		public override string ToString()
		{
			return string.Format("({0:0.#}, {1:0.#}, {2:0.#})", x, y, z);
		}
	}

	public struct Quaternion
	{
		/// <summary>Rotation around z in degrees, the only axis that 2D UI turns.</summary>
		public float z;

		public static Quaternion identity
		{
			get { return new Quaternion(); }
		}

		/// <summary>
		/// Euler ignores x and y and keeps only z, in degrees, unlike Unity, where it builds a full
		/// rotation from all three angles.
		/// </summary>
		public static Quaternion Euler(float x, float y, float z)
		{
			return new Quaternion { z = z };
		}
	}

	public struct Color
	{
		public float r;
		public float g;
		public float b;
		public float a;

		public Color(float r, float g, float b, float a = 1.0f)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static Color white { get { return new Color(1, 1, 1); } }
		public static Color black { get { return new Color(0, 0, 0); } }
		public static Color gray { get { return new Color(0.5f, 0.5f, 0.5f); } }
		public static Color red { get { return new Color(1, 0, 0); } }
	}

	public static class Mathf
	{
		public const float Deg2Rad = (float)(Math.PI / 180.0);

		public static float Sin(float f)
		{
			return (float)Math.Sin(f);
		}

		public static int RoundToInt(float f)
		{
			return (int)Math.Round(f, MidpointRounding.ToEven);
		}
	}

	public static class Time
	{
		/// <summary>Game time of the last frame, scaled by timeScale.</summary>
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
		public static int frameCount { get; internal set; }
		public static float timeScale { get; set; } = 1.0f;
	}

	public enum KeyCode
	{
		Escape,
	}

	public static class Input
	{
		internal static bool sBackKeyDown;

		/// <summary>Escape is the device back key; EngineLoop.PressBack holds it for a frame.</summary>
		public static bool GetKeyDown(KeyCode key)
		{
			return key == KeyCode.Escape && sBackKeyDown;
		}
	}

	public enum ScreenOrientation
	{
		Portrait,
		PortraitUpsideDown,
		LandscapeLeft,
		LandscapeRight,
	}

	public static class Screen
	{
		/// <summary>
		/// The screen size starts at fixed portrait values and can be set, unlike Unity, where
		/// width and height are read-only and report the real display.
		/// </summary>
		public static int width { get; set; } = 640;
		public static int height { get; set; } = 1136;
		public static ScreenOrientation orientation { get; set; } = ScreenOrientation.Portrait;
	}

	public struct Rect
	{
		public float x;
		public float y;
		public float width;
		public float height;

		public Rect(float x, float y, float width, float height)
		{
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}
	}

	public enum LogType
	{
		Error,
		Assert,
		Warning,
		Log,
		Exception,
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
			Application.Report(message, LogType.Log);
		}

		public static void LogError(object message)
		{
			Console.Error.WriteLine(message);
			Application.Report(message, LogType.Error);
		}

		public static void LogWarning(object message)
		{
			Console.WriteLine(message);
			Application.Report(message, LogType.Warning);
		}
	}

	public static class Application
	{
		public delegate void LogCallback(string condition, string stackTrace, LogType type);

		/// <summary>Every message that Debug logs.</summary>
		public static event LogCallback logMessageReceived;

		/// <summary>Set by Quit: the program ends as a device app would (the example stops at once).</summary>
		public static bool QuitRequested { get; set; }

		public static void Quit()
		{
			QuitRequested = true;
		}

		internal static void Report(object message, LogType type)
		{
			if (logMessageReceived != null)
			{
				// The stack trace handed to listeners is always empty here, unlike Unity, which
				// passes one for errors and exceptions.
				logMessageReceived(Convert.ToString(message), string.Empty, type);
			}
		}

		/// <summary>The save folder: the GAME_SAVE_DIR setting, else a folder beside the program.</summary>
		public static string persistentDataPath
		{
			get { return Environment.GetEnvironmentVariable("GAME_SAVE_DIR") ?? Path.Combine(AppContext.BaseDirectory, "save"); }
		}
	}

	public class WaitForSeconds
	{
		internal float mSeconds;
		internal float mUntil;

		public WaitForSeconds(float seconds)
		{
			mSeconds = seconds;
		}
	}

	public class WaitForEndOfFrame
	{
	}
}
