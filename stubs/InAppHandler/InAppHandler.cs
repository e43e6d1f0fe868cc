// Stand-in for the in-app billing handler (outside billing service): answers unpaid. Nothing here
// raises the purchase events by itself; only a test's own call to the ...ForTest methods does.
using System;
using UnityEngine;

public static class InAppHandler
{
	public static event Action<bool> AdStatusRecieved;
	public static event Action<int> CashPurchased;

	static InAppHandler()
	{
		Engine.OnReset += () => { AdStatusRecieved = null; CashPurchased = null; };
	}

	public static void initialize() { }

	// For tests only: raise the events as the billing service would.
	public static void RaiseAdStatusForTest(bool status)
	{
		if (AdStatusRecieved != null) AdStatusRecieved(status);
	}

	public static void RaiseCashPurchasedForTest(int cash)
	{
		if (CashPurchased != null) CashPurchased(cash);
	}
}
