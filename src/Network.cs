using System;
using System.Collections;
using System.Collections.Generic;
using System.Text.Json.Nodes;
using UnityEngine;

/// <summary>
/// ゲームサーバーとの通信。要求を送り、応答は後のフレームで受け取る。
/// </summary>
public class Network : MonoBehaviour
{
	/// <summary>
	/// サーバー上のユーザーID（未登録は 0）
	/// </summary>
	public int UUID;

	/// <summary>
	/// 端末の広告ID・発行ID・UnityID・認証ID（端末から）
	/// </summary>
	public static string AdvertisingID
	{
		get { return JALTAROUnity.getDeviceID("ADVERTISING_ID"); }
	}

	public static string LANDALINPublishID
	{
		get { return JALTAROUnity.getDeviceID("PUBLISH_ID"); }
	}

	public static string UnityID
	{
		get { return JALTAROUnity.getDeviceID("UNITY_ID"); }
	}

	public static string LANDALINAuthID
	{
		get { return JALTAROUnity.getDeviceID("AUTH_ID"); }
	}

	/// <summary>
	/// アプリの名前（遊び方のページの URL に使う）
	/// </summary>
	public string AppName
	{
		get { return "puzzle"; }
	}

	/// <summary>
	/// メンテナンス中（要求はサーバーに届かず、メンテナンスの答えになる）
	/// </summary>
	public bool Maintenance;

	private HashSet<string> mRequesting = new HashSet<string>();

	/// <summary>
	/// 要求を送る。同じ要求が通信中なら送らずに false を返す。
	/// 応答はエラーコード（0 で成功）と応答の内容で a_onAnswer に届く
	/// </summary>
	public static bool Post(string a_request, JsonObject a_args, Action<int, JsonNode> a_onAnswer)
	{
		Network network = SingletonMonoBehaviour<Network>.Instance;
		if (network == null || network.mRequesting.Contains(a_request))
		{
			return false;
		}
		network.mRequesting.Add(a_request);
		network.StartCoroutine(network.Exchange(a_request, a_args ?? new JsonObject(), a_onAnswer));
		return true;
	}

	private IEnumerator Exchange(string a_request, JsonObject a_args, Action<int, JsonNode> a_onAnswer)
	{
		a_args["uuid"] = UUID;
		yield return 0;
		int code = (int)Server.ErrorCode.MAINTENANCE_MODE;
		JsonNode answer = Maintenance ? null : GameServer.Answer(a_request, a_args, out code);
		mRequesting.Remove(a_request);
		a_onAnswer(code, answer);
	}
}
