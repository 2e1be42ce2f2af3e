/// <summary>
/// リストの項目の基底
/// </summary>
public class SMVerticalListItem
{
}
