// Stand-in for the Unibill in-app billing library (Unibiller): plain, no store. The biller is ready as soon as it is
// initialised. Every purchase is answered unpaid (onPurchaseFailed) unless a test's own call, StandInMarkPaid, marked
// that product paid beforehand; such a mark pays for one purchase (onPurchaseCompleteEvent). Callbacks run at once.
using System;
using System.Collections.Generic;

public static class Unibiller
{
	private static readonly List<string> paidProducts = new List<string>();

	/// <summary>Raised by Initialise with true when the biller is ready.</summary>
	public static event Action<bool> onBillerReady;
	/// <summary>Raised with the product id of a paid purchase.</summary>
	public static event Action<string> onPurchaseCompleteEvent;
	/// <summary>Raised with the product id of a purchase that was not paid (failed or cancelled).</summary>
	public static event Action<string> onPurchaseFailed;

	public static void Initialise()
	{
		if (onBillerReady != null)
		{
			onBillerReady(true);
		}
	}

	public static void initiatePurchase(string productId)
	{
		if (paidProducts.Remove(productId))
		{
			if (onPurchaseCompleteEvent != null)
			{
				onPurchaseCompleteEvent(productId);
			}
		}
		else if (onPurchaseFailed != null)
		{
			onPurchaseFailed(productId);
		}
	}

	/// <summary>For tests only: the next purchase of this product is paid.</summary>
	public static void StandInMarkPaid(string productId)
	{
		paidProducts.Add(productId);
	}
}
