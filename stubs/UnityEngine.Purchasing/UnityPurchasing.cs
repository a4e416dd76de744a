// Stand-in for Unity IAP (the store). It answers unpaid: initialisation lists the builder's products with a
// placeholder price, every purchase fails with PurchasingUnavailable unless a test sets `approve`, and a
// restore finds nothing. Answers come on the next frame, as a store's would.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Purchasing.Extension;

namespace UnityEngine.Purchasing {
	public enum ProductType { NonConsumable = 1 }
	public enum PurchaseFailureReason { PurchasingUnavailable, Unknown = 7 }
	public enum PurchaseProcessingResult { Complete }
	public enum InitializationFailureReason { PurchasingUnavailable }

	public interface IStoreListener {
		void OnInitialized(IStoreController controller, IExtensionProvider extensions);
		void OnInitializeFailed(InitializationFailureReason error);
		void OnPurchaseFailed(Product i, PurchaseFailureReason p);
		PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
	}

	public interface IStoreController {
		ProductCollection products { get; }
		void InitiatePurchase(Product product);
	}

	public interface IExtensionProvider {
		T GetExtension<T>() where T : IStoreExtension;
	}

	public interface IAppleExtensions : IStoreExtension {
		void RestoreTransactions(Action<bool> callback);
	}

	public class ProductDefinition {
		public string id { get; }
		public string storeSpecificId { get; }
		public ProductDefinition(string id) { this.id = id; storeSpecificId = id; }
	}

	public class ProductMetadata {
		public string localizedPriceString { get; }
		public ProductMetadata(string price) { localizedPriceString = price; }
	}

	public class Product {
		public ProductDefinition definition { get; }
		public ProductMetadata metadata { get; }
		public bool availableToPurchase { get; }
		/// <summary>
		/// Every product is marked available to buy without any check against a store catalogue;
		/// Unity IAP sets this from the store's answer.
		/// </summary>
		internal Product(ProductDefinition d) { definition = d; metadata = new ProductMetadata("$0.99"); availableToPurchase = true; }
	}

	public class ProductCollection {
		public Product[] all { get; }
		internal ProductCollection(Product[] all) { this.all = all; }
		public Product WithID(string id) { return all.FirstOrDefault(p => p.definition.id == id); }
	}

	public class PurchaseEventArgs {
		public Product purchasedProduct { get; }
		internal PurchaseEventArgs(Product p) { purchasedProduct = p; }
	}

	public class StandardPurchasingModule : IPurchasingModule {
		static readonly StandardPurchasingModule instance = new StandardPurchasingModule();
		public static StandardPurchasingModule Instance() { return instance; }
	}

	public class ConfigurationBuilder {
		internal readonly List<ProductDefinition> products = new List<ProductDefinition>();
		/// <summary>
		/// The modules passed in are ignored here, whereas Unity IAP builds its configuration from
		/// the module it is given.
		/// </summary>
		public static ConfigurationBuilder Instance(IPurchasingModule first, params IPurchasingModule[] rest) { return new ConfigurationBuilder(); }
		public ConfigurationBuilder AddProduct(string id, ProductType type) { products.Add(new ProductDefinition(id)); return this; }
	}

	public static class UnityPurchasing {
		// Only a test sets this; then purchases succeed through ProcessPurchase.
		public static bool approve;

		public static void Initialize(IStoreListener listener, ConfigurationBuilder builder) {
			Store store = new Store(listener, new ProductCollection(builder.products.Select(d => new Product(d)).ToArray()));
			Loop.Later(() => listener.OnInitialized(store, store));
		}

		class Store : IStoreController, IExtensionProvider, IAppleExtensions {
			readonly IStoreListener listener;
			public ProductCollection products { get; }
			public Store(IStoreListener l, ProductCollection p) { listener = l; products = p; }

			public void InitiatePurchase(Product product) {
				bool approved = approve;
				Loop.Later(() => {
					// The listener's result is dropped, so no purchase is ever held pending, as
					// Unity IAP would hold one answered with Pending.
					if (approved) listener.ProcessPurchase(new PurchaseEventArgs(product));
					else listener.OnPurchaseFailed(product, PurchaseFailureReason.PurchasingUnavailable);
				});
			}

			public T GetExtension<T>() where T : IStoreExtension { return this is T t ? t : default(T); }

			public void RestoreTransactions(Action<bool> callback) { Loop.Later(() => callback(true)); }
		}
	}
}

namespace UnityEngine.Purchasing.Extension {
	public interface IPurchasingModule { }
	public interface IStoreExtension { }
}

namespace UnityEngine.Purchasing.Security {
	/// <summary>Only here so that `using UnityEngine.Purchasing.Security;` compiles.</summary>
	internal static class Namespace { }
}
