using System;
using System.Collections.Generic;
using System.Text.Json;
using System.Text.Json.Nodes;

/// <summary>
/// 課金・通貨のサーバー API
/// </summary>
public static class ServerIAP
{
	/// <summary>
	/// ジェム購入に入った場所
	/// </summary>
	public enum BuyGemPlace
	{
		NONE,
		SHOP,
		ITEM_SHOP,
	}

	/// <summary>
	/// 結果（0 で成功）と応答の内容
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
	/// 要求を送り、応答を結果（0 で成功）と応答の JSON でイベントに渡す
	/// </summary>
	private static bool Post(string a_request, JsonObject a_args, Func<ResponseHandler> a_event)
	{
		return Network.Post(a_request, a_args, (code, answer) => {
			ResponseHandler handler = a_event();
			if (handler != null)
			{
				handler(code == 0 ? 0 : 1, answer);
			}
		});
	}

	/// <summary>
	/// デバッグ用：ギフトの中身の分、無償通貨をサーバーに付与してもらう
	/// </summary>
	public static bool DebugSubCurrencyCharge(GiftItemData a_item)
	{
		return Post("DebugSubcurrencyCharge", new JsonObject { ["quantity"] = a_item.Quantity }, () => DebugSubcurrencyChargeEvent);
	}

	/// <summary>
	/// 有償通貨を使う
	/// </summary>
	public static bool CurrencySpend(int a_amount)
	{
		return Post("CurrencySpend", new JsonObject { ["amount"] = a_amount }, () => CurrencySpendEvent);
	}

	/// <summary>
	/// 課金の上限の確認
	/// </summary>
	public static bool ChargeCheck(int a_amount = 0)
	{
		return Post("ChargeCheck", new JsonObject { ["amount"] = a_amount }, () => ChargeCheckEvent);
	}

	/// <summary>
	/// 無償通貨の残高
	/// </summary>
	public static bool SubcurrencyCheck()
	{
		return Post("GetGemCount", null, () => SubcurrencyCheckEvent);
	}

	/// <summary>
	/// 無償通貨を相手に付与する
	/// </summary>
	public static bool SubcurrencyCharge(List<SCTarget> a_targets)
	{
		return Post("SubcurrencyChargeTargets", new JsonObject { ["targets"] = a_targets.Count }, () => SubcurrencyChargeEvent);
	}

	public static bool BirthdaySet(DateTime a_birthday)
	{
		return Post("SetBirthday", new JsonObject { ["birthday"] = a_birthday.ToString("yyyyMMdd") }, () => BirthdaySetEvent);
	}

	public static bool BirthdayGet()
	{
		return Post("GetBirthday", null, () => BirthdayGetEvent);
	}

	/// <summary>
	/// サーバーにあるサブ通貨のギフトを受け取る。応答は SCChargeResponse（両方の残高）
	/// </summary>
	public static bool SubcurrencyCharge(int[] a_remoteIDs)
	{
		return Network.Post("SubcurrencyCharge", new JsonObject { ["ids"] = new JsonArray(System.Array.ConvertAll(a_remoteIDs, id => (JsonNode)id)) }, (code, answer) => {
			if (SubcurrencyChargeEvent != null)
			{
				SCChargeResponse response = answer == null ? new SCChargeResponse() : answer.Deserialize<SCChargeResponse>(ResourceManager.JsonOptions);
				response.code = code;
				SubcurrencyChargeEvent(code == 0 ? 0 : 1, response);
			}
		});
	}
}
