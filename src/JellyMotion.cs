using UnityEngine;

/// <summary>
/// ダイアログの開閉の「ぷるん」動作。待ち時間の後、拡大率を 0 から 1 へ（閉じる時は 1 から 0 へ）動かす。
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
	/// 動き出すまでの待ち時間を変える（0 ですぐ動く）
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
	/// 時間を進めて、今の拡大率を返す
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
