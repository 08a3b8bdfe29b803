// Stand-in for Unity IAP (UnityEngine.Purchasing): not the real SDK; no store, no money. Initialize answers
// at once with the products the builder added; a purchase answers unpaid (OnPurchaseFailed, PaymentDeclined).
// Only a test's own code may set StoreStandIn.AnswerPaid, and then ProcessPurchase gets the product.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
	// Test-only switch: no setting, variable or command sets it.
	public static class StoreStandIn
	{
		public static bool AnswerPaid = false;
	}

	public enum ProductType
	{
		Consumable
	}

	public enum PurchaseProcessingResult
	{
		Complete,
		Pending
	}

	public enum PurchaseFailureReason
	{
		PaymentDeclined
	}

	public enum InitializationFailureReason
	{
		PurchasingUnavailable
	}

	public static class GooglePlay
	{
		public const string Name = "GooglePlay";
	}

	// Store-specific product ids: { id, store name }.
	public class IDs : IEnumerable<KeyValuePair<string, string>>
	{
		readonly Dictionary<string, string> idOfStore = new Dictionary<string, string>();

		public void Add(string id, params string[] stores)
		{
			foreach (string store in stores)
				idOfStore[store] = id;
		}

		internal string IdFor(string store)
		{
			string id;
			return idOfStore.TryGetValue(store, out id) ? id : null;
		}

		public IEnumerator<KeyValuePair<string, string>> GetEnumerator()
		{
			return idOfStore.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}
	}

	public class StandardPurchasingModule
	{
		StandardPurchasingModule()
		{
		}

		public static StandardPurchasingModule Instance()
		{
			return new StandardPurchasingModule();
		}
	}

	public class ConfigurationBuilder
	{
		internal readonly List<Product> products = new List<Product>();

		ConfigurationBuilder()
		{
		}

		public static ConfigurationBuilder Instance(StandardPurchasingModule module)
		{
			return new ConfigurationBuilder();
		}

		// The stand-in store is Google Play: its id for the product, else the general id.
		public ConfigurationBuilder AddProduct(string id, ProductType type, IDs storeIDs)
		{
			string storeId = storeIDs != null ? storeIDs.IdFor(GooglePlay.Name) : null;
			products.Add(new Product(new ProductDefinition(id, storeId ?? id)));
			return this;
		}
	}

	public class ProductDefinition
	{
		public string id { get; private set; }
		public string storeSpecificId { get; private set; }

		internal ProductDefinition(string id, string storeSpecificId)
		{
			this.id = id;
			this.storeSpecificId = storeSpecificId;
		}
	}

	public class Product
	{
		public ProductDefinition definition { get; private set; }
		public bool availableToPurchase { get; private set; }

		internal Product(ProductDefinition definition)
		{
			this.definition = definition;
			availableToPurchase = true;
		}
	}

	public class ProductCollection
	{
		readonly List<Product> all;

		internal ProductCollection(List<Product> all)
		{
			this.all = all;
		}

		public Product WithID(string id)
		{
			return all.Find(p => p.definition.id == id);
		}
	}

	public class PurchaseEventArgs
	{
		public Product purchasedProduct { get; private set; }

		internal PurchaseEventArgs(Product purchasedProduct)
		{
			this.purchasedProduct = purchasedProduct;
		}
	}

	public interface IStoreListener
	{
		void OnInitialized(IStoreController controller, IExtensionProvider extensions);
		void OnInitializeFailed(InitializationFailureReason error);
		PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
		void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason);
	}

	public interface IStoreController
	{
		ProductCollection products { get; }
		void InitiatePurchase(Product product);
	}

	public interface IExtensionProvider
	{
	}

	public static class UnityPurchasing
	{
		public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
		{
			// Unlike Unity IAP, which answers after the store replies, this stub calls
			// OnInitialized at once, inside Initialize. The controller gets every product the
			// builder added, each marked available to purchase.
			listener.OnInitialized(new StoreController(listener, builder.products), new ExtensionProvider());
		}

		class ExtensionProvider : IExtensionProvider
		{
		}

		class StoreController : IStoreController
		{
			readonly IStoreListener listener;

			public ProductCollection products { get; private set; }

			public StoreController(IStoreListener listener, List<Product> all)
			{
				this.listener = listener;
				products = new ProductCollection(new List<Product>(all));
			}

			public void InitiatePurchase(Product product)
			{
				// Unity IAP waits for the store. Here ProcessPurchase or OnPurchaseFailed runs
				// before InitiatePurchase returns, and a Pending result is ignored, where Unity
				// would keep the purchase open until it is confirmed.
				if (StoreStandIn.AnswerPaid)
					listener.ProcessPurchase(new PurchaseEventArgs(product));
				else
					listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
			}
		}
	}
}
