// Stand-in for the game server: in process, no sockets; each request is answered from its state, which
// is kept in server.json in the save folder (GAME_SAVE_DIR) and, while that file is missing, starts from
// a seed (GAME_SERVER_SEED, default Resources/GameServer.json).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json.Nodes;

public static class GameServer
{
	/// <summary>Code of a successful answer.</summary>
	public const int OK = 0;
	public const int NOT_AUTHORIZED = 401;
	/// <summary>Code for a request the server does not know.</summary>
	public const int UNKNOWN_REQUEST = 404;
	public const int NOT_ENOUGH_DOLLAR = 4001;
	public const int PURCHASE_LIMIT = 4002;
	public const int FRIEND_LIST_FULL = 15000;
	/// <summary>A gift of free gems: a consumable (category 1) of kind 4.</summary>
	private const int SUB_CURRENCY_CATEGORY = 1;
	private const int SUB_CURRENCY_KIND = 4;

	private static JsonObject sState;
	private static Dictionary<string, int> sErrors = new Dictionary<string, int>();

	public static string SeedPath
	{
		get { return Environment.GetEnvironmentVariable("GAME_SERVER_SEED") ?? Path.Combine(AppContext.BaseDirectory, "Resources", "GameServer.json"); }
	}

	/// <summary>Where the state is kept from one start to the next.</summary>
	public static string StatePath
	{
		get { return Path.Combine(UnityEngine.Application.persistentDataPath, "server.json"); }
	}

	/// <summary>Requests that change nothing, so the state is not written after them.</summary>
	private static readonly HashSet<string> ReadOnlyRequests = new HashSet<string> { "UserAuth", "GetGemCount", "GetSegmentProfile", "GetGameProfile", "GetEventProfile", "GetFriend", "GetBirthday", "ChargeCheck", "SubcurrencyChargeTargets", "GetWallPaper" };

	/// <summary>The server's state, loaded on first use from the state file, or from the seed when there is none.</summary>
	public static JsonObject State
	{
		get
		{
			if (sState == null && File.Exists(StatePath))
			{
				sState = JsonNode.Parse(File.ReadAllText(StatePath)).AsObject();
			}
			else if (sState == null)
			{
				sState = JsonNode.Parse(File.ReadAllText(SeedPath)).AsObject();
				// Mail with no time in the seed is stamped now, as the server stamps the mail it makes.
				foreach (string box in new[] { "gifts", "applies" })
				{
					foreach (JsonNode gift in (JsonArray)sState[box] ?? new JsonArray())
					{
						gift["RemoteTimeEpoch"] = gift["RemoteTimeEpoch"] ?? DateTimeOffset.UtcNow.ToUnixTimeSeconds();
					}
				}
				sState["delivered"] = new JsonArray();
				sState["mailboxes"] = new JsonObject();
			}
			return sState;
		}
	}

	/// <summary>Forgets the state in memory and every error set: the next request reads the state file, or the seed.</summary>
	public static void Reset()
	{
		sState = null;
		sErrors.Clear();
	}

	/// <summary>A test's own call: the named request answers this code from now on (OK clears it).</summary>
	public static void SetError(string request, int code)
	{
		if (code == OK)
		{
			sErrors.Remove(request);
		}
		else
		{
			sErrors[request] = code;
		}
	}

	/// <summary>A test's own call: sign-in reports the account as moved to another device.</summary>
	public static void SetTransferred(bool transferred)
	{
		((JsonObject)State["user"])["transferred"] = transferred;
	}

	/// <summary>Answers one request from the state and keeps the state when the request changed it; the code is OK or an error code.</summary>
	public static JsonNode Answer(string request, JsonObject args, out int code)
	{
		JsonNode answer = AnswerFromState(request, args, out code);
		if (code == OK && !ReadOnlyRequests.Contains(request))
		{
			Directory.CreateDirectory(Path.GetDirectoryName(StatePath));
			File.WriteAllText(StatePath, State.ToJsonString());
		}
		return answer;
	}

	private static JsonNode AnswerFromState(string request, JsonObject args, out int code)
	{
		if (sErrors.TryGetValue(request, out code))
		{
			return null;
		}
		JsonObject user = (JsonObject)State["user"];
		code = OK;
		if (request != "UserAuth" && args["uuid"]?.GetValue<int>() != user["uuid"].GetValue<int>())
		{
			code = NOT_AUTHORIZED;
			return null;
		}
		switch (request)
		{
		case "UserAuth":
			return new JsonObject { ["uuid"] = user["uuid"].GetValue<int>(), ["transferred"] = user["transferred"].GetValue<bool>() };
		case "GetGemCount":
			return Gems(user);
		case "GetSegmentProfile":
			return State["segmentProfile"].DeepClone();
		case "GetGameProfile":
			return State["gameProfile"].DeepClone();
		case "GetEventProfile":
			return State["eventProfile"].DeepClone();
		case "BuyItem":
			return BuyItem(user, args["shopItemID"].GetValue<int>(), out code);
		case "ChargeGem":
			return ChargeGem(user, args["productID"].GetValue<string>(), (string)args["receipt"], out code);
		case "GetGift":
		case "GetApply":
			return Deliver(request == "GetGift" ? "gifts" : "applies");
		case "GetFriend":
			return State["friends"].DeepClone();
		case "SubcurrencyCharge":
			return SubcurrencyCharge(user, args["ids"].AsArray(), out code);
		case "GiveGift":
		case "GiveGiftAll":
			foreach (JsonNode target in args["targets"].AsArray())
			{
				JsonObject boxes = State["mailboxes"].AsObject();
				string key = target.ToString();
				boxes[key] = boxes[key] ?? new JsonArray();
				boxes[key].AsArray().Add(args["gift"].DeepClone());
			}
			return new JsonObject();
		case "RegisterFriend":
			return RegisterFriend(args["friend"].GetValue<int>(), out code);
		case "RemoveFriend":
			int friend = args["friend"].GetValue<int>();
			JsonArray friends = State["friends"].AsArray();
			foreach (JsonNode row in friends.ToArray())
			{
				if (friend == -1 || row["UUID"].GetValue<int>() == friend)
				{
					friends.Remove(row);
				}
			}
			return new JsonObject();
		case "GetBirthday":
			return new JsonObject { ["birthday"] = (string)user["birthday"] ?? string.Empty };
		case "SetBirthday":
			user["birthday"] = (string)args["birthday"];
			return new JsonObject();
		case "DebugSubcurrencyCharge":
			user["sc"] = user["sc"].GetValue<int>() + args["quantity"].GetValue<int>();
			return Gems(user);
		case "CurrencySpend":
			int amount = args["amount"].GetValue<int>();
			code = amount > user["mc"].GetValue<int>() ? NOT_ENOUGH_DOLLAR : OK;
			user["mc"] = user["mc"].GetValue<int>() - (code == OK ? amount : 0);
			return code == OK ? Gems(user) : null;
		case "ChargeCheck":
			return new JsonObject { ["charged"] = user["charged"]?.GetValue<int>() ?? 0, ["limit"] = user["chargeLimit"]?.GetValue<int>() ?? 0 };
		case "SubcurrencyChargeTargets":
			return new JsonObject { ["charged"] = args["targets"].GetValue<int>() };
		case "GetWallPaper":
			JsonNode url = State["wallpapers"]?[(string)args["image"]];
			code = url == null ? UNKNOWN_REQUEST : OK;
			return url == null ? null : new JsonObject { ["url"] = url.DeepClone() };
		}
		code = UNKNOWN_REQUEST;
		return null;
	}

	/// <summary>Takes the item's price (free gems first), counts the purchase against its limit, answers the balances and the count.</summary>
	private static JsonNode BuyItem(JsonObject user, int shopItemID, out int code)
	{
		JsonNode item = Master("ShopItemData.json", "Index", shopItemID);
		JsonObject limited = null;
		foreach (JsonNode row in State["segmentProfile"]["ShopItemList"].AsArray())
		{
			if (row["ShopItemID"].GetValue<int>() == shopItemID)
			{
				limited = row.AsObject();
			}
		}
		int price = item["GemAmount"].GetValue<int>();
		int mc = user["mc"].GetValue<int>();
		int sc = user["sc"].GetValue<int>();
		code = mc + sc < price ? NOT_ENOUGH_DOLLAR
			: limited != null && limited["ShopItemLimit"].GetValue<int>() > 0 && limited["ShopCount"].GetValue<int>() >= limited["ShopItemLimit"].GetValue<int>() ? PURCHASE_LIMIT
			: OK;
		if (code != OK)
		{
			return null;
		}
		int fromFree = Math.Min(sc, price);
		user["sc"] = sc - fromFree;
		user["mc"] = mc - (price - fromFree);
		int count = 1;
		if (limited != null)
		{
			count = limited["ShopCount"].GetValue<int>() + 1;
			limited["ShopCount"] = count;
		}
		JsonObject answer = Gems(user);
		answer["count"] = count;
		return answer;
	}

	/// <summary>Credits the paid gems of a pack whose receipt the store gave.</summary>
	private static JsonNode ChargeGem(JsonObject user, string productID, string receipt, out int code)
	{
		JsonNode pack = Master("PurchaseData.json", "ProductID", productID);
		code = pack == null || receipt != "receipt:" + productID ? UNKNOWN_REQUEST : OK;
		if (code == OK)
		{
			user["mc"] = user["mc"].GetValue<int>() + pack["GemAmount"].GetValue<int>();
		}
		return code == OK ? Gems(user) : null;
	}

	/// <summary>Hands over the mail of that box once: it moves to the delivered mail, where charges find it.</summary>
	private static JsonNode Deliver(string box)
	{
		JsonArray mail = (JsonArray)State[box] ?? new JsonArray();
		State[box] = new JsonArray();
		foreach (JsonNode gift in mail)
		{
			State["delivered"].AsArray().Add(gift.DeepClone());
		}
		return mail;
	}

	/// <summary>Credits the free gems of delivered sub-currency gifts, once each; answers both balances.</summary>
	private static JsonNode SubcurrencyCharge(JsonObject user, JsonArray ids, out int code)
	{
		code = UNKNOWN_REQUEST;
		JsonArray delivered = State["delivered"].AsArray();
		foreach (JsonNode id in ids)
		{
			JsonNode gift = null;
			foreach (JsonNode row in delivered)
			{
				if (row["RemoteID"].GetValue<int>() == id.GetValue<int>() && row["ItemCategory"].GetValue<int>() == SUB_CURRENCY_CATEGORY && row["ItemKind"].GetValue<int>() == SUB_CURRENCY_KIND)
				{
					gift = row;
				}
			}
			if (gift != null)
			{
				user["sc"] = user["sc"].GetValue<int>() + gift["Quantity"].GetValue<int>();
				delivered.Remove(gift);
				code = OK;
			}
		}
		if (code != OK)
		{
			return null;
		}
		JsonObject answer = Gems(user);
		answer["server_time"] = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
		return answer;
	}

	/// <summary>Adds the user who asked to the friends, unless the list is at its cap (friendMax).</summary>
	private static JsonNode RegisterFriend(int uuid, out int code)
	{
		JsonArray friends = State["friends"].AsArray();
		code = friends.Count >= (State["friendMax"]?.GetValue<int>() ?? 50) ? FRIEND_LIST_FULL : OK;
		if (code == OK)
		{
			JsonNode profile = null;
			foreach (JsonNode row in State["users"].AsArray())
			{
				if (row["UUID"].GetValue<int>() == uuid)
				{
					profile = row;
				}
			}
			friends.Add(profile == null ? new JsonObject { ["UUID"] = uuid } : profile.DeepClone());
		}
		return code == OK ? new JsonObject() : null;
	}

	/// <summary>The row of the game's master data (shared with the server) whose key field has that value.</summary>
	private static JsonNode Master(string file, string key, object value)
	{
		foreach (JsonNode row in JsonNode.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Resources", file))).AsArray())
		{
			if (row[key].ToString() == value.ToString())
			{
				return row;
			}
		}
		return null;
	}

	private static JsonObject Gems(JsonObject user)
	{
		return new JsonObject { ["mc"] = user["mc"].GetValue<int>(), ["sc"] = user["sc"].GetValue<int>() };
	}
}
