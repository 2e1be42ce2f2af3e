using UnityEngine;

/// <summary>
/// セルのボタンに付けて、押された時にどの項目かを分かるようにする
/// </summary>
public class SMVerticalComponent : MonoBehaviour
{
	public SMVerticalListItem ListItem;
	public int Index;
}
