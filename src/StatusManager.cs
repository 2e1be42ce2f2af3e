/// <summary>
/// 状態管理。Change した状態は次の Update で反映され、その後最初のフレームだけ IsChanged が真になる。
/// </summary>
public class StatusManager<T>
{
	private T mStatus;
	private T mNextStatus;
	private bool mHasNext;
	private bool mChanged;

	public StatusManager(T a_status)
	{
		mStatus = a_status;
	}

	public T GetStatus()
	{
		return mStatus;
	}

	/// <summary>
	/// 状態変更の予約。Update で反映する
	/// </summary>
	public void Change(T a_status)
	{
		mNextStatus = a_status;
		mHasNext = true;
	}

	/// <summary>
	/// 即時に状態を設定する
	/// </summary>
	public void Reset(T a_status, bool a_changed = false)
	{
		mStatus = a_status;
		mHasNext = false;
		mChanged = a_changed;
	}

	public bool IsChanged()
	{
		return mChanged;
	}

	public void Update()
	{
		mChanged = mHasNext;
		if (mHasNext)
		{
			mStatus = mNextStatus;
			mHasNext = false;
		}
	}
}
