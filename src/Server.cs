using System.Collections.Generic;
using System.Text.Json;
using System.Text.Json.Nodes;

/// <summary>
/// ゲームサーバーの API。要求を送れなければ false を返し、結果は後でイベントに届く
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
	/// 結果（0 で成功）とエラーコード
	/// </summary>
	public delegate void ResultHandler(int result, int code);

	public static event ResultHandler GiveGiftEvent;
	public static event ResultHandler GiveGiftAllEvent;
	public static event ResultHandler RegisterFriendEvent;

	/// <summary>
	/// 壁紙の結果（0 で成功）、エラーコード、壁紙の URL
	/// </summary>
	public delegate void GetWallPaperHandler(int result, int code, string url);

	public static event GetWallPaperHandler GetWallPaperEvent;

	/// <summary>
	/// API のエラーを記録する
	/// </summary>
	public static void ShowErrorCode(string a_api, int a_code, UnityEngine.GameObject a_parent)
	{
		JALTAROLog.E(a_api + " error: " + a_code);
	}

	/// <summary>
	/// 一人にギフトを送る
	/// </summary>
	public static bool GiveGift(GiftItemData a_data, int a_targetUUID)
	{
		JsonObject args = new JsonObject { ["gift"] = JsonSerializer.SerializeToNode(a_data, ResourceManager.JsonOptions), ["targets"] = new JsonArray(a_targetUUID) };
		return Network.Post("GiveGift", args, (code, answer) => Raise(GiveGiftEvent, code));
	}

	/// <summary>
	/// 同じギフトを何人にも一度に送る
	/// </summary>
	public static bool GiveGiftAll(GiftItemData a_data, List<int> a_targetUUIDs)
	{
		JsonObject args = new JsonObject { ["gift"] = JsonSerializer.SerializeToNode(a_data, ResourceManager.JsonOptions), ["targets"] = JsonSerializer.SerializeToNode(a_targetUUIDs) };
		return Network.Post("GiveGiftAll", args, (code, answer) => Raise(GiveGiftAllEvent, code));
	}

	/// <summary>
	/// フレンド申請を受ける（申請した人をフレンドにする）
	/// </summary>
	public static bool RegisterFriend(int a_uuid)
	{
		return Network.Post("RegisterFriend", new JsonObject { ["friend"] = a_uuid }, (code, answer) => Raise(RegisterFriendEvent, code));
	}

	private static void Raise(ResultHandler a_event, int a_code)
	{
		if (a_event != null)
		{
			a_event(a_code == 0 ? 0 : 1, a_code);
		}
	}

	/// <summary>
	/// フレンドを外す（-1 なら全員）
	/// </summary>
	public static bool RemoveFriend(int a_uuid)
	{
		return Network.Post("RemoveFriend", new JsonObject { ["friend"] = a_uuid }, (code, answer) => JALTAROLog.I("RemoveFriend: " + code));
	}

	/// <summary>
	/// 壁紙（3 桁の番号）の URL を取ってくる
	/// </summary>
	public static bool GetWallPaper(string a_imageName)
	{
		return Network.Post("GetWallPaper", new JsonObject { ["image"] = a_imageName }, (code, answer) => {
			if (GetWallPaperEvent != null)
			{
				GetWallPaperEvent(code == 0 ? 0 : 1, code, code == 0 ? (string)answer["url"] : null);
			}
		});
	}
}
