using UnityEngine;

/// <summary>
/// Attached to a cell's button so that a press can tell which item it belongs to.
/// </summary>
public class SMVerticalComponent : MonoBehaviour
{
	public SMVerticalListItem ListItem;
	public int Index;
}
