using UnityEngine;

/// <summary>
/// マップのマスク
/// </summary>
public class MapMask : MonoBehaviour
{
}
