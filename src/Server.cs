using System.Collections.Generic;
using System.Text.Json;
using System.Text.Json.Nodes;

/// <summary>
/// The game server API. A call returns false if its request could not be sent; otherwise the
/// result arrives later through an event.
/// </summary>
public static class Server
{
	public enum ErrorCode
	{
		SUCCESS = 0,
		NOT_AUTHORIZED = 401,
		MAINTENANCE_MODE = 503,
		NOT_ENOUGH_DOLLAR = 4001,
		PURCHASE_LIMIT = 4002,
		FRIEND_LIST_FULL = 15000,
	}

	/// <summary>
	/// Receives the result (0 on success, otherwise 1) and the error code.
	/// </summary>
	public delegate void ResultHandler(int result, int code);

	public static event ResultHandler GiveGiftEvent;
	public static event ResultHandler GiveGiftAllEvent;
	public static event ResultHandler RegisterFriendEvent;

	/// <summary>
	/// Receives the result (0 on success), the error code and the wallpaper URL (null on failure).
	/// </summary>
	public delegate void GetWallPaperHandler(int result, int code, string url);

	public static event GetWallPaperHandler GetWallPaperEvent;

	/// <summary>
	/// Logs the error code returned by an API call.
	/// </summary>
	public static void ShowErrorCode(string a_api, int a_code, UnityEngine.GameObject a_parent)
	{
		JALTAROLog.E(a_api + " error: " + a_code);
	}

	/// <summary>
	/// Sends a gift to one player. The result arrives through GiveGiftEvent.
	/// </summary>
	public static bool GiveGift(GiftItemData a_data, int a_targetUUID)
	{
		JsonObject args = new JsonObject { ["gift"] = JsonSerializer.SerializeToNode(a_data, ResourceManager.JsonOptions), ["targets"] = new JsonArray(a_targetUUID) };
		return Network.Post("GiveGift", args, delegate(int code, JsonNode answer) {
			Raise(GiveGiftEvent, code);
		});
	}

	/// <summary>
	/// Sends one gift to several players at once. The result arrives through GiveGiftAllEvent.
	/// </summary>
	public static bool GiveGiftAll(GiftItemData a_data, List<int> a_targetUUIDs)
	{
		JsonObject args = new JsonObject { ["gift"] = JsonSerializer.SerializeToNode(a_data, ResourceManager.JsonOptions), ["targets"] = JsonSerializer.SerializeToNode(a_targetUUIDs) };
		return Network.Post("GiveGiftAll", args, delegate(int code, JsonNode answer) {
			Raise(GiveGiftAllEvent, code);
		});
	}

	/// <summary>
	/// Accepts a friend request, making the player who sent it a friend.
	/// </summary>
	public static bool RegisterFriend(int a_uuid)
	{
		return Network.Post("RegisterFriend", new JsonObject { ["friend"] = a_uuid }, delegate(int code, JsonNode answer) {
			Raise(RegisterFriendEvent, code);
		});
	}

	private static void Raise(ResultHandler a_event, int a_code)
	{
		if (a_event != null)
		{
			a_event(a_code == 0 ? 0 : 1, a_code);
		}
	}

	/// <summary>
	/// Removes a friend, or every friend when a_uuid is -1. The result is only logged.
	/// </summary>
	public static bool RemoveFriend(int a_uuid)
	{
		return Network.Post("RemoveFriend", new JsonObject { ["friend"] = a_uuid }, delegate(int code, JsonNode answer) {
			JALTAROLog.I("RemoveFriend: " + code);
		});
	}

	/// <summary>
	/// Fetches the URL of a wallpaper (a three-digit number). It arrives through GetWallPaperEvent.
	/// </summary>
	public static bool GetWallPaper(string a_imageName)
	{
		return Network.Post("GetWallPaper", new JsonObject { ["image"] = a_imageName }, delegate(int code, JsonNode answer) {
			if (GetWallPaperEvent != null)
			{
				GetWallPaperEvent(code == 0 ? 0 : 1, code, code == 0 ? (string)answer["url"] : null);
			}
		});
	}
}
