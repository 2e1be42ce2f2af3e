/// <summary>
/// A friend's profile.
/// </summary>
public class MyFriendData
{
	public int UUID;
	public string Name;
	/// <summary>
	/// The partner's index, or 10000 + the index when the friend's SNS picture is used.
	/// </summary>
	public int IconID;
	public int IconLevel;
	public string Fbid;
}
