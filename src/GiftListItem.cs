using System;
using UnityEngine;

/// <summary>
/// ギフト一覧の一行（ギフト、または送る相手のフレンド）
/// </summary>
public class GiftListItem : SMVerticalListItem, IComparable
{
	public GiftItem gift;
	public MyFriend friend;
	public DateTime? expired;
	public int sendCategory;
	public int sendkind;
	public UILabel message;

	public static GiftListItem Make(GiftItem a_gift, MyFriend a_friend, DateTime? a_expired)
	{
		GiftListItem item = new GiftListItem();
		item.gift = a_gift;
		item.friend = a_friend;
		item.expired = a_expired;
		return item;
	}

	/// <summary>
	/// フレンドヘルプの依頼の残り時間を数える（message は行を作った時の文）
	/// </summary>
	public override void UpdateItem()
	{
		TimeSpan left = expired.GetValueOrDefault() - DateTime.Now;
		if (message != null && expired != null && left.Ticks > 0)
		{
			message.text = Util.MakeLText("FriendHelpBeRequest01") + "\n" + Util.MakeLText("FriendHelpBeRequest_Time", left.Minutes, left.Seconds);
		}
	}

	/// <summary>
	/// ギフトは新しい順、フレンドは名前順
	/// </summary>
	public int CompareTo(object a_other)
	{
		GiftListItem other = (GiftListItem)a_other;
		if (gift != null && other.gift != null)
		{
			return other.gift.Data.CreateTime.CompareTo(gift.Data.CreateTime);
		}
		return string.Compare(friend == null ? null : friend.Data.Name, other.friend == null ? null : other.friend.Data.Name, StringComparison.Ordinal);
	}
}
