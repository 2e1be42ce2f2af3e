using System;
using UnityEngine;

/// <summary>
/// One row of the gift list: either a gift, or a friend to send gifts to.
/// </summary>
public class GiftListItem : SMVerticalListItem, IComparable
{
	public GiftItem gift;
	public MyFriend friend;
	public DateTime? expired;
	public int sendCategory;
	public int sendkind;
	public UILabel messageLabel;

	public static GiftListItem Make(GiftItem a_gift, MyFriend a_friend, DateTime? a_expired)
	{
		GiftListItem item = new GiftListItem();
		item.gift = a_gift;
		item.friend = a_friend;
		item.expired = a_expired;
		return item;
	}

	/// <summary>
	/// Shows the time left on a friend help request in messageLabel while time remains. Otherwise
	/// messageLabel keeps the text it was given when the row was made.
	/// </summary>
	public override void UpdateItem()
	{
		TimeSpan left = expired.GetValueOrDefault() - DateTime.Now;
		if (messageLabel != null && expired != null && left.Ticks > 0)
		{
			messageLabel.text = Util.MakeLText("FriendHelpBeRequest01") + "\n" + Util.MakeLText("FriendHelpBeRequest_Time", left.Minutes, left.Seconds);
		}
	}

	/// <summary>
	/// Sorts gifts newest first and friends by name.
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
