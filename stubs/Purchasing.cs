// Stand-in for Unity IAP (UnityEngine.Purchasing): one in-memory store that declines every payment unless a test calls PayNextPurchase().
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
	public enum ProductType { Consumable, NonConsumable, Subscription }
	public enum PurchaseProcessingResult { Complete, Pending }
	public enum PurchaseFailureReason { UserCancelled, PaymentDeclined, Unknown }
	public enum InitializationFailureReason { PurchasingUnavailable, NoProductsAvailable, AppNotKnown }

	public interface IStoreListener
	{
		void OnInitialized(IStoreController controller, IExtensionProvider extensions);
		void OnInitializeFailed(InitializationFailureReason error);
		PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args);
		void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason);
	}

	public interface IStoreController
	{
		ProductCollection products { get; }
		void InitiatePurchase(Product product);
	}

	public interface IExtensionProvider
	{
		T GetExtension<T>() where T : class;
	}

	public interface IAppleExtensions
	{
		void RestoreTransactions(Action<bool> callback);
	}

	public static class AppleAppStore { public const string Name = "AppleAppStore"; }
	public static class GooglePlay { public const string Name = "GooglePlay"; }

	public class StandardPurchasingModule
	{
		StandardPurchasingModule() { }
		public static StandardPurchasingModule Instance() { return new StandardPurchasingModule(); }
	}

	// Store-specific ids of one product, by store name.
	public class IDs : IEnumerable
	{
		readonly Dictionary<string, string> byStore = new Dictionary<string, string>();

		public void Add(string id, string store) { byStore[store] = id; }

		internal string For(string store)
		{
			string id;
			return byStore.TryGetValue(store, out id) ? id : null;
		}

		IEnumerator IEnumerable.GetEnumerator() { return byStore.GetEnumerator(); }
	}

	public class ConfigurationBuilder
	{
		internal readonly List<ProductDefinition> products = new List<ProductDefinition>();

		ConfigurationBuilder() { }

		public static ConfigurationBuilder Instance(StandardPurchasingModule module) { return new ConfigurationBuilder(); }

		public ConfigurationBuilder AddProduct(string id, ProductType type, IDs ids)
		{
			// Each product takes its Google Play id, or its own id when none is given, whereas
			// Unity IAP uses the id of the store the game runs on.
			products.Add(new ProductDefinition(id, ids?.For(GooglePlay.Name) ?? id, type));
			return this;
		}
	}

	public class ProductDefinition
	{
		public ProductDefinition(string id, string storeSpecificId, ProductType type)
		{
			this.id = id;
			this.storeSpecificId = storeSpecificId;
			this.type = type;
		}

		public string id { get; }
		public string storeSpecificId { get; }
		public ProductType type { get; }
	}

	public class Product
	{
		internal Product(ProductDefinition definition) { this.definition = definition; }

		public ProductDefinition definition { get; }
		/// <summary>
		/// Always true here; in Unity IAP it depends on what the store returned.
		/// </summary>
		public bool availableToPurchase => true;
	}

	public class ProductCollection
	{
		readonly List<Product> all = new List<Product>();

		internal ProductCollection(IEnumerable<ProductDefinition> definitions)
		{
			foreach (ProductDefinition d in definitions)
				all.Add(new Product(d));
		}

		public Product WithID(string id) { return all.Find(p => p.definition.id == id); }
	}

	public class PurchaseEventArgs
	{
		public PurchaseEventArgs(Product purchasedProduct) { this.purchasedProduct = purchasedProduct; }

		public Product purchasedProduct { get; }
	}

	// The one store: purchases fail as declined, except the one right after PayNextPurchase().
	public class StandInStore : IStoreController, IExtensionProvider
	{
		readonly IStoreListener listener;
		bool payNext;

		internal StandInStore(IStoreListener listener, ProductCollection products)
		{
			this.listener = listener;
			this.products = products;
		}

		public ProductCollection products { get; }

		public void PayNextPurchase() { payNext = true; }

		public void InitiatePurchase(Product product)
		{
			bool paid = payNext;
			payNext = false;
			// Runs at once and ignores what ProcessPurchase returns, so a Pending purchase is
			// never delivered again, unlike Unity IAP.
			if (paid)
				listener.ProcessPurchase(new PurchaseEventArgs(product));
			else
				listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
		}

		// No Apple store on Android.
		public T GetExtension<T>() where T : class { return null; }
	}

	public static class UnityPurchasing
	{
		public static StandInStore Store { get; private set; }

		public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
		{
			Store = new StandInStore(listener, new ProductCollection(builder.products));
			// Initialization succeeds at once within this call, whereas Unity IAP reports later
			// and can call OnInitializeFailed.
			listener.OnInitialized(Store, Store);
		}
	}
}
