using UnityEngine;

/// <summary>
/// ゲームの状態（画面）の切り替え
/// </summary>
public class GameStateManager : MonoBehaviour
{
}
