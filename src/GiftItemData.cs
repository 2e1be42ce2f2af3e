using System;

/// <summary>
/// ギフトの中身（サーバーとやり取りする形）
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
	/// サーバーで作られた時刻（Unix 秒、無ければ 0）
	/// </summary>
	public long RemoteTimeEpoch;
	/// <summary>
	/// サーバー上のギフトID
	/// </summary>
	public int RemoteID;

	public DateTime GetRemoteTimeToLocal()
	{
		return DateTimeUtil.UnixTimeStampToDateTime(RemoteTimeEpoch, true);
	}
}
