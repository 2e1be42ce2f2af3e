using System.Collections.Generic;

/// <summary>
/// Resource kinds and the registered effect animations.
/// </summary>
public class Res
{
	public enum ANIMATION_KIND
	{
		SSANIME,
	}

	public enum SOUND_KIND
	{
		SE,
		BGM,
		VOICE,
	}

	/// <summary>
	/// An entry registering a sprite animation effect: its kind and its key.
	/// </summary>
	public class SsAnimDictInfo
	{
		public ANIMATION_KIND Kind;
		public string Key;
	}

	public static Dictionary<string, SsAnimDictInfo> ResSsAnimationDict = new Dictionary<string, SsAnimDictInfo>
	{
		{ "EFFECT_SHINE_SMALL", new SsAnimDictInfo { Kind = ANIMATION_KIND.SSANIME, Key = "EFFECT_SHINE_SMALL" } },
		{ "EFFECT_STAR", new SsAnimDictInfo { Kind = ANIMATION_KIND.SSANIME, Key = "EFFECT_STAR" } },
		{ "EFFECT_SCORE", new SsAnimDictInfo { Kind = ANIMATION_KIND.SSANIME, Key = "EFFECT_SCORE" } },
	};
}
