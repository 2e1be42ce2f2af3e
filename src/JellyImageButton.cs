using UnityEngine;

/// <summary>
/// 押すとぷるんと動く画像ボタン
/// </summary>
public class JellyImageButton : MonoBehaviour
{
}
