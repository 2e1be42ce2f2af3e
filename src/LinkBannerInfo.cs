using UnityEngine;

/// <summary>
/// A banner image that was fetched.
/// </summary>
public class LinkBannerInfo
{
	public Texture2D banner;
}
