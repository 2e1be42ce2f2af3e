/// <summary>
/// Holds a state. A state set with Change takes effect on the next Update, and IsChanged is
/// then true for that one frame only.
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
	/// Reserves a change to a_status, which takes effect on the next Update.
	/// </summary>
	public void Change(T a_status)
	{
		mNextStatus = a_status;
		mHasNext = true;
	}

	/// <summary>
	/// Sets the state at once and drops any pending change. IsChanged becomes a_changed.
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
