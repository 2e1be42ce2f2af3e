using UnityEngine;

/// <summary>
/// The moves left in the puzzle. The puzzle itself is not part of this code.
/// </summary>
public class PuzzleManager : MonoBehaviour
{
	public int mMoves;
}
