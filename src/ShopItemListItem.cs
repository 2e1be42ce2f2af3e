/// <summary>
/// ショップのリストの項目
/// </summary>
public class ShopItemListItem : SMVerticalListItem
{
	public bool enable;
	public ShopItemData data;
}
