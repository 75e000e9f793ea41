// Stand-in for the app store's billing: prints each purchase asked for and answers it unpaid.
// Only a test's own call may make it answer paid.
using System;

public static class InAppStore
{
	internal static bool answerPaid;

	public static bool Purchase(string productId)
	{
		Console.WriteLine("[store] purchase " + productId + ": " + (answerPaid ? "paid" : "unpaid"));
		return answerPaid;
	}
}
