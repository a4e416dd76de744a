/*
 * Wraps Unity IAP for four non-consumable products: it registers them, starts purchases, and as
 * the store's listener passes each outcome to o.ui and records successful ones through o.d. Set
 * must run first. Initialization is asynchronous, and purchases or restores can proceed only after
 * OnInitialized has stored the controller and extension provider. m_PurchaseProcessing is raised
 * when a purchase starts and lowered by ProcessPurchase, by OnPurchaseFailed or by a rejected
 * request, and restores are refused while it is up. Localized prices are cached in the static
 * price array, indexed by eTYPE.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Purchasing;
using UnityEngine.Purchasing.Extension;
using UnityEngine.Purchasing.Security;


public class Purchaser : MonoBehaviour, IStoreListener {
	//=============
	// Initial
	//=============
	public const int DONATION_MAX = 3;

	/// <summary>
	/// Values 0 to 3 double as indices into kProductIDNonConsumable and price, so their order must
	/// match those arrays. IGNORE is what CompareProduct returns for an id it does not know.
	/// </summary>
	public enum eTYPE {
		IGNORE = -1,
		ADS = 0,
		DONATION_1,
		DONATION_2,
		DONATION_3,
		MAX,
	}

	//=============
	// List
	//=============
	public IStoreController m_StoreController;
	public IExtensionProvider m_StoreExtensionProvider;

	/// <summary>
	/// Display strings per product, which stay "---" until OnInitialized overwrites them with the
	/// store's localized price. The array is static, so all instances share it.
	/// </summary>
	public static string[] price = new string[] { "---", "---", "---", "---" };
	/// <summary>
	/// Index i is the product for (eTYPE)i, so "productdonation02" at index 2 is DONATION_2.
	/// </summary>
	public static string[] kProductIDNonConsumable = new string[] { 
		"productnoads", "productdonation01", "productdonation02", "productdonation03" };
	//=============
	// Flags
	//=============
	public bool	m_InitializeSuccess;
	public bool m_PurchaseProcessing;
	public bool m_Restore;

	#region Initialize

	/**
	 * 初期化
	 */
	public void Set() {
		// When offline, the references are dropped so that IsInitialized turns false and any later
		// purchase reports a failure. When online, initialization starts only if no controller has
		// arrived yet.
		if ( Application.internetReachability != NetworkReachability.NotReachable ) {
			// not initialized.
			if ( m_StoreController == null ) {
				m_InitializeSuccess	 = false;
				this.InitializePurchasing();
			}
		} else {
			m_StoreController		= null;
			m_StoreExtensionProvider = null;
			m_InitializeSuccess		 = false;
		}
	}

	public void InitializePurchasing() {
		if ( !IsInitialized() ) {
			// Every id is registered as NonConsumable. The result arrives later through
			// OnInitialized or OnInitializeFailed on this listener.
			var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());

			for ( int i=0; i<kProductIDNonConsumable.Length; i++ ) {
				builder.AddProduct(kProductIDNonConsumable[i], ProductType.NonConsumable);
			}

			UnityPurchasing.Initialize(this, builder);	// store controller通知
		}
	}
	#endregion
	#region Function
	private bool IsInitialized() {
		// Only say we are initialized if both the Purchasing references are set.
		return m_StoreController != null && m_StoreExtensionProvider != null;
	}

	public void BuyNonConsumable(eTYPE type) {
		// Buy the non-consumable product using its general identifier. Expect a response either 
		// through ProcessPurchase or OnPurchaseFailed asynchronously.
		BuyProductID(kProductIDNonConsumable[(int)type]);
	}

	/**
	 * キー指定購入
	 */
	private void BuyProductID(string productId) {
		// Both failure branches report Unknown to the UI and clear the processing flag, so a later
		// restore is not blocked.
		if ( IsInitialized() ) {
			Product product = m_StoreController.products.WithID(productId);
			// アイテムの存在確認
			if ( product != null && product.availableToPurchase ) {
				Utils.Log(string.Format("Purchasing product asychronously: '{0}'", product.definition.id));
				m_PurchaseProcessing = true;
				// The flag stays true until the store answers through ProcessPurchase or
				// OnPurchaseFailed.
				m_StoreController.InitiatePurchase(product);	//購入
			} else {
				Utils.Log("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
				o.ui.FailurePurchase(PurchaseFailureReason.Unknown);
				m_PurchaseProcessing = false;
			}
		} else {
			Utils.Log("BuyProductID FAIL. Not initialized.");
			o.ui.FailurePurchase(PurchaseFailureReason.Unknown);
			m_PurchaseProcessing = false;
		}
	}



	// Restore purchases previously made by this customer. Some platforms automatically restore purchases, like Google. 
	// Apple currently requires explicit purchase restoration for IAP, conditionally displaying a password prompt.
	public void RestorePurchases() {
		// Returns silently on every platform except the iPhone and OSX players, with no log.
		if ( Application.platform != RuntimePlatform.IPhonePlayer && Application.platform != RuntimePlatform.OSXPlayer ) {
			return;
		}

		if ( !IsInitialized() ) {
			Utils.Log("RestorePurchases FAIL. Not initialized.");
			return;
		}

		if ( m_PurchaseProcessing ) {
			Utils.Log("Currently PurchasesProcessing.");
			return;
		}

		Utils.Log("RestorePurchases started ...");

		// Fetch the Apple store-specific subsystem.
		var apple = m_StoreExtensionProvider.GetExtension<IAppleExtensions>();

		// m_Restore is true from the request until the callback runs. Any restored items arrive
		// through ProcessPurchase, not through this callback.
		m_Restore = true;
		apple.RestoreTransactions( (result) =>
			{
		        // Invoked initiating restore. Not indicative of transactions.
				m_Restore = false;
				Utils.Log("RestorePurchases continuing: " + result +	". If no further messages, no purchases available to restore.");
			});
	}
	#endregion
	#region IStoreListener
	public void OnInitialized(IStoreController controller, IExtensionProvider extensions) {
		// Purchasing has succeeded initializing. Collect our Purchasing references.
		Utils.Log("OnInitialized: PASS");
		// Overall Purchasing system, configured with products for this application.
		m_StoreController = controller;
		// Store specific subsystem, for accessing device-specific store features.
		m_StoreExtensionProvider = extensions;

		m_InitializeSuccess = true;	// initialize success

		// Bounded by both lengths. The store's product order need not match eTYPE, so each id is
		// mapped through CompareProduct, and unknown ids leave their price untouched.
		for ( int j = 0; j < controller.products.all.Length && j < price.Length; j++ ) {
			eTYPE type = CompareProduct(controller.products.all[j].definition.id);
			if ( type != eTYPE.IGNORE ) {
				price[(int)type] = controller.products.all[j].metadata.localizedPriceString;
			}
		}
	}

	// 初期化失敗
	public void OnInitializeFailed(InitializationFailureReason error) {
		Debug.Log("OnInitializeFailed InitializationFailureReason:" + error);
		m_InitializeSuccess = false;
	}



	/**
	 * 購入失敗
	 */
	public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason) {
		Debug.Log(string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}",
					product.definition.storeSpecificId, failureReason));
		o.ui.FailurePurchase(failureReason);

		m_PurchaseProcessing = false;
	}

	/**
	 * 購入完了
	 */
	public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args) {
		eTYPE type = CompareProduct(args.purchasedProduct.definition.id);
		// ADS unlocks ad removal and donations report their own type. An IGNORE id records
		// nothing, but it is still completed and the flag is cleared.
		if ( type == eTYPE.ADS ) {
			Utils.Log("ProcessPurchase: PASS. Product: " + args.purchasedProduct.definition.id + " --- " + type);
			o.d.SetPurchase(type, 1);

			o.ui.DecideNoAds();
		} else if ( (type >= eTYPE.DONATION_1) && (type <= eTYPE.DONATION_3) ) {
			Utils.Log("ProcessPurchase: PASS. Product: " + args.purchasedProduct.definition.id + " --- " + type);
			o.d.SetPurchase(type, 1);

			o.ui.DecideDonation(type);
		}

		m_PurchaseProcessing = false;
		// Complete tells Unity IAP that the transaction is finished, so it is not delivered to
		// this listener again.
		return PurchaseProcessingResult.Complete;
	}

	/// <summary>
	/// Linear, exact ordinal match that returns the array index as an eTYPE, or IGNORE after
	/// logging when no id matches.
	/// </summary>
	private eTYPE CompareProduct(string product) {
		for ( int i=0; i < kProductIDNonConsumable.Length; i++ ) {
			if ( string.Equals(product, kProductIDNonConsumable[i], StringComparison.Ordinal) ) {
				return (eTYPE)i;
			}
		}

		Utils.Log("ILLEGAL: product="+product);
		return eTYPE.IGNORE;
	}
	#endregion
}
