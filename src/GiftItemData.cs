using System;

/// <summary>
/// The contents of a gift, in the form exchanged with the server.
/// </summary>
public class GiftItemData
{
	public int FromID;
	public string Message;
	public int ItemCategory;
	public int ItemKind;
	public int ItemID;
	public int Quantity;
	public DateTime CreateTime = DateTime.Now;
	public int IconID;
	public int IconLevel;
	public string Fbid;
	public bool UsePlayerInfo;
	/// <summary>
	/// When the server created the gift, in Unix seconds; 0 if there is none.
	/// </summary>
	public long RemoteTimeEpoch;
	/// <summary>
	/// The gift's ID on the server.
	/// </summary>
	public int RemoteID;

	public DateTime GetRemoteTimeToLocal()
	{
		return DateTimeUtil.UnixTimeStampToDateTime(RemoteTimeEpoch, true);
	}
}
