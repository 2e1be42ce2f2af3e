/// <summary>
/// Base class for the game's states (screens).
/// </summary>
public class GameState
{
}
