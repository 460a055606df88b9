// In-app coins through the billing library (Unibiller): readiness and the pack's coins go to BitCoinManager
// (inAppLoaded, inAppAmount); onSuccessPurchase is raised only for a paid purchase.
using System;
using UnityEngine;

namespace aswangapocalypse
{
	public class UnibillManager : MonoBehaviour
	{
		public static UnibillManager Instance;

		/// <summary>Raised only when a coin purchase was paid.</summary>
		public event Action onSuccessPurchase;

		private const string COINS_PRODUCT_ID = "coins750";
		private const int COINS_AMOUNT = 750;

		void Awake()
		{
			if (Instance != null)
			{
				Destroy(gameObject);
				return;
			}
			Instance = this;
			DontDestroyOnLoad(gameObject);
		}

		// After every Awake, so BitCoinManager.Instance is there when the biller answers.
		void Start()
		{
			Unibiller.onBillerReady += OnBillerReady;
			Unibiller.onPurchaseCompleteEvent += OnPurchaseComplete;
			Unibiller.onPurchaseFailed += OnPurchaseFailed;
			Unibiller.Initialise();
		}

		void OnDestroy()
		{
			Unibiller.onBillerReady -= OnBillerReady;
			Unibiller.onPurchaseCompleteEvent -= OnPurchaseComplete;
			Unibiller.onPurchaseFailed -= OnPurchaseFailed;
		}

		public void PurchaseCoin()
		{
			Unibiller.initiatePurchase(COINS_PRODUCT_ID);
		}

		private void OnBillerReady(bool isReady)
		{
			BitCoinManager.Instance.inAppLoaded = isReady;
			BitCoinManager.Instance.inAppAmount = COINS_AMOUNT;
		}

		private void OnPurchaseComplete(string productId)
		{
			if (productId == COINS_PRODUCT_ID && onSuccessPurchase != null)
			{
				onSuccessPurchase();
			}
		}

		private void OnPurchaseFailed(string productId)
		{
			Debug.Log("purchase not paid: " + productId);
		}
	}
}
