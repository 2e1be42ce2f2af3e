/// <summary>
/// Base class for the items of a list.
/// </summary>
public class SMVerticalListItem
{
	/// <summary>
	/// Called by the list every frame so the item can update what it shows.
	/// </summary>
	public virtual void UpdateItem()
	{
	}
}
