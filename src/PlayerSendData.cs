using System;

/// <summary>
/// フレンドごとの送信の記録
/// </summary>
public class PlayerSendData
{
	public int UUID;
	public DateTime LastHeartSendTime;
	public DateTime LastFriendHelpRequestTime;
}
