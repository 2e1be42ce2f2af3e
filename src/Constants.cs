/// <summary>
/// Game-wide constants: holding limits, expiry periods and refresh intervals.
/// </summary>
public class Constants
{
	/// <summary>
	/// The most of each booster kind the player can hold.
	/// </summary>
	public const int HAVE_LIMIT_SD = 99;
	/// <summary>
	/// How long a received gift stays valid, in days.
	/// </summary>
	public const int GIFT_EXPIRED = 30;
	/// <summary>
	/// How long a friend request stays valid, in days.
	/// </summary>
	public const int GIFT_EXPIRED_FRIEND_REQ_FREQ = 7;
	/// <summary>
	/// How long a friend help request stays valid, in minutes.
	/// </summary>
	public const int FRIENDHELP_EXPIRED = 30;
	/// <summary>
	/// The most friends a player can have.
	/// </summary>
	public const int GAME_FRIEND_MAX = 50;
	/// <summary>
	/// Hours that must pass before another heart can be sent to the same friend.
	/// </summary>
	public const int HEART_SEND_FREQ = 24;
	/// <summary>
	/// The most lives a player can have.
	/// </summary>
	public const int MAX_LIFE = 5;
	/// <summary>
	/// The highest level a partner can reach.
	/// </summary>
	public const int MAX_CHARA_LEVEL = 10;
	/// <summary>
	/// The default interval, in minutes, between fetches of the game info.
	/// </summary>
	public const int GET_GAME_INFO_FREQ = 60;
}
