using System;

/// <summary>
/// The record of what was last sent to one friend, and when.
/// </summary>
public class PlayerSendData
{
	public int UUID;
	public DateTime LastHeartSendTime;
	public DateTime LastFriendHelpRequestTime;
}
