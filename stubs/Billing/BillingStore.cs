// Stand-in for the platform's billing service: no store is reached from this build, so it is never
// ready and every purchase comes back unpaid.
using System;

public static class BillingStore
{
	public static bool IsReady { get { return false; } }

	public static void Purchase(string inProductID, Action<bool> inDone) { inDone(false); }
}
