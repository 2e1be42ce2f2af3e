// Stand-in for the SpriteStudio player (NGUI flavour): it keeps its animation and counts frames while playing; nothing is drawn.
using UnityEngine;

public class SsAnimation
{
	public SsAnimation(string name)
	{
		this.name = name;
	}

	public string name { get; private set; }
}

public class UISsSprite : UIWidget
{
	public SsAnimation Animation { get; set; }
	public bool IsPlaying { get; private set; }
	public int Frame { get; private set; }

	public void Play()
	{
		IsPlaying = true;
	}

	void Update()
	{
		if (IsPlaying)
		{
			Frame++;
		}
	}
}
