// Stand-in for the store (PELDERIX in-app purchases, a billing service, not rebuilt): every purchase answers unpaid.
using UnityEngine;

public interface IGSSInAppPurchases
{
	void PurchaseSuccessful (string id);
	void PurchaseCanceled (string id);
}

public static class PELDERIXInAppPurchases
{
	public static void PurchaseItem (string id, IGSSInAppPurchases listener)
	{
		Debug.Log ("store: " + id + " not paid");
		listener.PurchaseCanceled (id);
	}
}
