using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// リンクバナーの取得。BaseURL + FileName をこの端末のフォルダ（相対なら Resources）から読み、
/// PNG を Texture2D にして後のフレームでコールバックに渡す。無いファイルは一覧に入らない
/// </summary>
public class LinkBannerManager : SingletonMonoBehaviour<LinkBannerManager>
{
	/// <summary>
	/// 要求を始めたら true。a_reload はキャッシュを持たないので使わない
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
