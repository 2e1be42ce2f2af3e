using UnityEngine;
using Xunit;

public class CoreTests
{
	[Fact]
	public void AttentionHopsRestsAndHidesWhileBouncing()
	{
		Scene.Start();
		Attention attention = (Attention)Scene.Open("Attention", null);
		GameObject sprite = Scene.FindByPath("AttentionRoot/Attention");
		Assert.Equal("icon_attention", sprite.GetComponent<UISprite>().spriteName);

		// One cycle: a 30-unit hop, a 10-unit hop, then 1.5 s at rest.
		float high = 0;
		int rest = 0, longestRest = 0;
		for (int i = 0; i < 130; i++)
		{
			EngineLoop.Step();
			float y = sprite.transform.localPosition.y;
			high = System.Math.Max(high, y);
			// rest counts consecutive frames with y near zero and drops to 0 on any lift, so
			// longestRest is the longest pause; 45 to 47 frames is taken as the 1.5 s rest.
			rest = System.Math.Abs(y) < 0.01f ? rest + 1 : 0;
			longestRest = System.Math.Max(longestRest, rest);
		}
		Assert.InRange(high, 28.0f, 30.0f);
		Assert.InRange(longestRest, 45, 47);

		attention.SetAttentionEnable(false);
		Assert.False(attention.GetAttentionActiveSelf());
		float hiddenHigh = 0;
		for (int i = 0; i < 130; i++)
		{
			EngineLoop.Step();
			hiddenHigh = System.Math.Max(hiddenHigh, sprite.transform.localPosition.y);
		}
		// Hiding only turns the sprite off: the bounce keeps running, so its peak stays in the
		// same range.
		Assert.InRange(hiddenHigh, 28.0f, 30.0f);

		attention.SetAttentionEnable(true);
		Assert.True(attention.GetAttentionActiveSelf());
	}

	[Fact]
	public void StatusChangeTakesEffectAtUpdateAndIsNewForOneFrame()
	{
		StatusManager<int> state = new StatusManager<int>(0);
		state.Change(1);
		Assert.Equal(0, state.GetStatus());
		state.Update();
		Assert.Equal(1, state.GetStatus());
		Assert.True(state.IsChanged());
		state.Update();
		Assert.False(state.IsChanged());

		state.Change(2);
		// Reset overrides the pending Change(2): the status is 3 at once and counts as changed,
		// and the next Update keeps 3.
		state.Reset(3, true);
		Assert.Equal(3, state.GetStatus());
		Assert.True(state.IsChanged());
		state.Update();
		Assert.Equal(3, state.GetStatus());
	}
}
