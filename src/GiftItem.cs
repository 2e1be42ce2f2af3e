using System;
using System.Text.Json.Serialization;

/// <summary>
/// One message in the mailbox.
/// </summary>
public class GiftItem
{
	public GiftItemData Data = new GiftItemData();
	public GiftMailType MailType;
	/// <summary>
	/// True until the message has been seen. It is what puts the "!" on the tab.
	/// </summary>
	public bool Modified = true;

	[JsonConstructor]
	public GiftItem()
	{
	}

	public GiftItem(GiftMailType a_type)
	{
		MailType = a_type;
	}

	[JsonIgnore]
	public Def.ITEM_CATEGORY GiftItemCategory
	{
		get { return (Def.ITEM_CATEGORY)Data.ItemCategory; }
	}

	[JsonIgnore]
	public DateTime RemoteTime
	{
		get { return Data.GetRemoteTimeToLocal(); }
	}

	public GiftMailType GetGiftSource()
	{
		return MailType;
	}
}
