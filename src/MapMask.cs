using UnityEngine;

/// <summary>
/// The mask over the map.
/// </summary>
public class MapMask : MonoBehaviour
{
}
