/// <summary>
/// ゲームの状態（画面）の基底
/// </summary>
public class GameState
{
}
