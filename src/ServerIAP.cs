using System;
using System.Collections.Generic;
using System.Text.Json;
using System.Text.Json.Nodes;

/// <summary>
/// Server calls for purchases and the game's currencies.
/// </summary>
public static class ServerIAP
{
	/// <summary>
	/// Where the player entered the gem purchase from.
	/// </summary>
	public enum BuyGemPlace
	{
		NONE,
		SHOP,
		ITEM_SHOP,
	}

	/// <summary>
	/// Receives the result (0 on success) and the content of the answer.
	/// </summary>
	public delegate void ResponseHandler(int result, object resObj);

	public static event ResponseHandler SubcurrencyChargeEvent;
	public static event ResponseHandler DebugSubcurrencyChargeEvent;
	public static event ResponseHandler CurrencySpendEvent;
	public static event ResponseHandler CurrencyCheckEvent;
	public static event ResponseHandler SubcurrencyCheckEvent;
	public static event ResponseHandler ChargeCheckEvent;
	public static event ResponseHandler BirthdaySetEvent;
	public static event ResponseHandler BirthdayGetEvent;

	/// <summary>
	/// Sends the request and hands the result (0 on success, otherwise 1) and the answer's JSON to
	/// the event that a_event returns once the answer arrives.
	/// </summary>
	private static bool Post(string a_request, JsonObject a_args, Func<ResponseHandler> a_event)
	{
		return Network.Post(a_request, a_args, delegate(int code, JsonNode answer) {
			ResponseHandler handler = a_event();
			if (handler != null)
			{
				handler(code == 0 ? 0 : 1, answer);
			}
		});
	}

	/// <summary>
	/// For debugging: asks the server to grant as much free currency as the gift holds.
	/// </summary>
	public static bool DebugSubCurrencyCharge(GiftItemData a_item)
	{
		return Post("DebugSubcurrencyCharge", new JsonObject { ["quantity"] = a_item.Quantity }, delegate() { return DebugSubcurrencyChargeEvent; });
	}

	/// <summary>
	/// Spends a_amount of the paid currency.
	/// </summary>
	public static bool CurrencySpend(int a_amount)
	{
		return Post("CurrencySpend", new JsonObject { ["amount"] = a_amount }, delegate() { return CurrencySpendEvent; });
	}

	/// <summary>
	/// Checks the purchase limit. The answer goes to ChargeCheckEvent.
	/// </summary>
	public static bool ChargeCheck(int a_amount = 0)
	{
		return Post("ChargeCheck", new JsonObject { ["amount"] = a_amount }, delegate() { return ChargeCheckEvent; });
	}

	/// <summary>
	/// Asks for the paid currency balance. The answer goes to CurrencyCheckEvent.
	/// </summary>
	public static bool CurrencyCheck()
	{
		return Post("GetGemCount", null, delegate() { return CurrencyCheckEvent; });
	}

	/// <summary>
	/// Asks for the free currency balance. The answer goes to SubcurrencyCheckEvent.
	/// </summary>
	public static bool SubcurrencyCheck()
	{
		return Post("GetGemCount", null, delegate() { return SubcurrencyCheckEvent; });
	}

	/// <summary>
	/// Grants free currency to the given targets.
	/// </summary>
	public static bool SubcurrencyCharge(List<SCTarget> a_targets)
	{
		return Post("SubcurrencyChargeTargets", new JsonObject { ["targets"] = a_targets.Count }, delegate() { return SubcurrencyChargeEvent; });
	}

	public static bool BirthdaySet(DateTime a_birthday)
	{
		return Post("SetBirthday", new JsonObject { ["birthday"] = a_birthday.ToString("yyyyMMdd") }, delegate() { return BirthdaySetEvent; });
	}

	public static bool BirthdayGet()
	{
		return Post("GetBirthday", null, delegate() { return BirthdayGetEvent; });
	}

	/// <summary>
	/// Receives the free currency gifts held on the server. SubcurrencyChargeEvent gets an
	/// SCChargeResponse with both balances.
	/// </summary>
	public static bool SubcurrencyCharge(int[] a_remoteIDs)
	{
		return Network.Post("SubcurrencyCharge", new JsonObject { ["ids"] = new JsonArray(System.Array.ConvertAll(a_remoteIDs, id => (JsonNode)id)) }, delegate(int code, JsonNode answer) {
			if (SubcurrencyChargeEvent != null)
			{
				SCChargeResponse response = answer == null ? new SCChargeResponse() : answer.Deserialize<SCChargeResponse>(ResourceManager.JsonOptions);
				response.code = code;
				SubcurrencyChargeEvent(code == 0 ? 0 : 1, response);
			}
		});
	}
}
