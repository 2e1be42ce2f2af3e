/// <summary>
/// ギフトの送り元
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
