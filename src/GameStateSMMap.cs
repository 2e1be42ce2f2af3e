using UnityEngine;

/// <summary>
/// The game state for the map screen.
/// </summary>
public class GameStateSMMap : MonoBehaviour
{
}
