using UnityEngine;

/// <summary>
/// 取ってきたバナーの画像
/// </summary>
public class LinkBannerInfo
{
	public Texture2D banner;
}
