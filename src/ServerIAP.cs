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
