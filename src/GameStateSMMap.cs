using UnityEngine;

/// <summary>
/// マップ画面の状態
/// </summary>
public class GameStateSMMap : MonoBehaviour
{
}
