// Stand-in for the Google Play billing plugin: it reaches no store and cancels every purchase.
using System;

public class GooglePurchase
{
	public string productId;
}

public static class GoogleIAB
{
	public static void init(string publicKey) { }

	public static void queryInventory(string[] skus) { }

	public static void purchaseProduct(string sku)
	{
		GoogleIABManager.purchaseFailedEvent?.Invoke("Purchase cancelled: " + sku);
	}
}

public static class GoogleIABManager
{
	public static Action<GooglePurchase> purchaseSucceededEvent;
	public static Action<string> purchaseFailedEvent;
}
