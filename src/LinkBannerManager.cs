using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// Loads link banners. BaseURL + FileName is read from the device (relative paths under Resources)
/// and each PNG goes to the callback as a Texture2D a frame later. Missing files are left out.
/// </summary>
public class LinkBannerManager : SingletonMonoBehaviour<LinkBannerManager>
{
	/// <summary>
	/// Starts loading the banners and returns true. a_reload is unused, as nothing is cached.
	/// </summary>
	public bool GetLinkBannerRequest(LinkBannerRequest a_req, LinkBannerSetting a_setting, Action<List<LinkBannerInfo>> a_callback, bool a_reload)
	{
		StartCoroutine(Load(a_setting, a_callback));
		return true;
	}

	private IEnumerator Load(LinkBannerSetting a_setting, Action<List<LinkBannerInfo>> a_callback)
	{
		yield return 0;
		List<LinkBannerInfo> list = new List<LinkBannerInfo>();
		foreach (LinkBannerDetail detail in a_setting.BannerList)
		{
			string path = ResourceManager.GetPath(a_setting.BaseURL + detail.FileName);
			Texture2D tex = new Texture2D(2, 2);
			if (File.Exists(path) && tex.LoadImage(File.ReadAllBytes(path)))
			{
				list.Add(new LinkBannerInfo { banner = tex });
			}
		}
		a_callback(list);
	}
}
