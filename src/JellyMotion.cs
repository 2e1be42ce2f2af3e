using UnityEngine;

/// <summary>
/// The wobbly scale motion of a dialog opening or closing. After the delay it moves the scale from
/// 0 to 1 (from 1 to 0 when closing).
/// </summary>
public class JellyMotion
{
	private float mDelay;
	private float mDuration;
	private float mTime;
	private bool mClosing;

	public JellyMotion(float a_delay, float a_duration, bool a_closing)
	{
		mDelay = a_delay;
		mDuration = a_duration;
		mClosing = a_closing;
	}

	/// <summary>
	/// Changes the wait before the motion starts; 0 starts it at once.
	/// </summary>
	public void SetDelay(float a_delay)
	{
		mDelay = a_delay;
	}

	public bool IsMoveFinished()
	{
		return mDelay <= 0.0f && mTime >= mDuration;
	}

	/// <summary>
	/// Advances the time and returns the current scale.
	/// </summary>
	public float Update(float a_delta)
	{
		if (mDelay > 0.0f)
		{
			mDelay -= a_delta;
		}
		else
		{
			mTime += a_delta;
		}
		float rate = mDuration <= 0.0f ? 1.0f : System.Math.Min(mTime / mDuration, 1.0f);
		return mClosing ? 1.0f - rate : rate;
	}
}
