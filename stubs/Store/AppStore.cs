// Stand-in for the app store's billing: every purchase answers unpaid; only a test's own call (AnswerPaid) may make it answer paid.
using System;

public static class AppStore
{
	/// <summary>Set by a test only: purchases then answer paid with a receipt.</summary>
	public static bool AnswerPaid;

	/// <summary>Asks the store to charge for the product; the answer says whether it was paid, and the receipt.</summary>
	public static void Purchase(string productID, Action<bool, string> onAnswer)
	{
		onAnswer(AnswerPaid, AnswerPaid ? "receipt:" + productID : null);
	}
}
