using UnityEngine;

/// <summary>
/// パズル（この部分のコードには含まれない）の残り手数
/// </summary>
public class PuzzleManager : MonoBehaviour
{
	public int mMoves;
}
