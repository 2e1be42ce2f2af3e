using System;
using System.Collections;
using System.Collections.Generic;
using System.Text.Json.Nodes;
using UnityEngine;

/// <summary>
/// Talks to the game server. A request is sent now and its answer is received on a later frame.
/// </summary>
public class Network : MonoBehaviour
{
	/// <summary>
	/// The user's ID on the server, or 0 when the user is not registered yet.
	/// </summary>
	public int UUID;

	/// <summary>
	/// The device's advertising, publish, engine and auth IDs, each read from the device.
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
	/// The app's name, used in the URL of the how-to-play page.
	/// </summary>
	public string AppName
	{
		get { return "puzzle"; }
	}

	/// <summary>
	/// True during maintenance. Requests then do not reach the server and get MAINTENANCE_MODE.
	/// </summary>
	public bool Maintenance;

	private HashSet<string> mRequesting = new HashSet<string>();

	/// <summary>
	/// Sends a request. Returns false without sending if the same request is still in progress.
	/// The error code (0 on success) and the answer's content are then passed to a_onAnswer.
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
