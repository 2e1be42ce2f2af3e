/// <summary>
/// An item in the shop list.
/// </summary>
public class ShopItemListItem : SMVerticalListItem
{
	public bool enable;
	public ShopItemData data;
}
