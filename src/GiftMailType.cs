/// <summary>
/// Where a gift came from.
/// </summary>
public enum GiftMailType
{
	REMOTE,
	FRIEND,
	LOCAL,
	LOCAL_MAP,
	LOCAL_EVENT,
	SUPPORT,
	REWARD,
	GIFT,
}
