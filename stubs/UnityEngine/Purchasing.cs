// Stand-in for Unity IAP (UnityEngine.Purchasing) and the app stores behind it: the store lists the products
// the builder adds, with a stand-in price and metadata; a purchase opens the store's dialog (printed) and is
// answered unpaid through OnPurchaseFailed, no receipt, unless ServiceHost.acceptPayments is set; owned
// non-consumables keep their receipt. The store answers on a later frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Purchasing
{
	public enum ProductType
	{
		Consumable,
		NonConsumable
	}

	public enum FakeStoreUIMode
	{
		StandardUser
	}

	public enum InitializationFailureReason
	{
		PurchasingUnavailable,
		NoProductsAvailable,
		AppNotKnown
	}

	public enum PurchaseFailureReason
	{
		PaymentDeclined
	}

	public enum PurchaseProcessingResult
	{
		Complete
	}

	public interface IStoreExtension { }
	public interface IStoreConfiguration { }

	public interface IAppleExtensions : IStoreExtension
	{
		void RestoreTransactions(Action<bool> callback);
	}

	public interface IGooglePlayConfiguration : IStoreConfiguration
	{
		void SetPublicKey(string key);
	}

	public interface IExtensionProvider
	{
		T GetExtension<T>() where T : IStoreExtension;
	}

	public interface IStoreController
	{
		ProductCollection products { get; }
		void InitiatePurchase(string productId);
	}

	public interface IStoreListener
	{
		void OnInitialized(IStoreController controller, IExtensionProvider extensions);
		void OnInitializeFailed(InitializationFailureReason error);
		PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
		void OnPurchaseFailed(Product i, PurchaseFailureReason p);
	}

	public class PurchaseEventArgs
	{
		internal PurchaseEventArgs() { }
	}

	public class ProductDefinition
	{
		public string id { get; internal set; }
		public ProductType type { get; internal set; }
		internal string storeSpecificId;
		internal string storeName;
	}

	public class ProductMetadata
	{
		public string localizedTitle { get; internal set; }
		public string isoCurrencyCode { get; internal set; }
		public decimal localizedPrice { get; internal set; }
	}

	public class Product
	{
		public ProductDefinition definition { get; internal set; }
		public ProductMetadata metadata { get; internal set; }
		/// <summary>
		/// Always true in this stub, unlike Unity, where the value follows what the store reports
		/// for the product.
		/// </summary>
		public bool availableToPurchase { get { return true; } }
		public bool hasReceipt { get; internal set; }
	}

	public class ProductCollection
	{
		public Product[] all { get; internal set; }
	}

	public class IDs : IEnumerable
	{
		internal readonly Dictionary<string, string> idByStore = new Dictionary<string, string>();

		public void Add(string id, params string[] stores)
		{
			foreach (string store in stores)
				idByStore[store] = id;
		}

		public IEnumerator GetEnumerator()
		{
			return idByStore.GetEnumerator();
		}
	}

	public class StandardPurchasingModule
	{
		public FakeStoreUIMode useFakeStoreUIMode { get; set; }

		public static StandardPurchasingModule Instance()
		{
			return new StandardPurchasingModule();
		}
	}

	class GooglePlayConfiguration : IGooglePlayConfiguration
	{
		internal string publicKey;

		public void SetPublicKey(string key)
		{
			publicKey = key;
		}
	}

	public class ConfigurationBuilder
	{
		internal readonly List<ProductDefinition> products = new List<ProductDefinition>();
		readonly GooglePlayConfiguration googlePlay = new GooglePlayConfiguration();

		public static ConfigurationBuilder Instance(StandardPurchasingModule module)
		{
			return new ConfigurationBuilder();
		}

		public T Configure<T>() where T : IStoreConfiguration
		{
			// Returns the single Google Play configuration whatever T is asked for, so any other T
			// fails the cast with InvalidCastException. Unity returns the configuration of the
			// requested type instead.
			return (T)(IStoreConfiguration)googlePlay;
		}

		public ConfigurationBuilder AddProduct(string id, ProductType type, IDs storeIDs)
		{
			// Keeps only the first entry of storeIDs and throws when it is empty. Unity keeps an
			// id for each store listed.
			KeyValuePair<string, string> storeId = storeIDs.idByStore.First();
			products.Add(new ProductDefinition { id = id, type = type, storeName = storeId.Key, storeSpecificId = storeId.Value });
			return this;
		}
	}

	public static class UnityPurchasing
	{
		// the stores' record of owned non-consumables, by store-specific id
		internal static readonly HashSet<string> owned = new HashSet<string>();

		public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
		{
			Store store = new Store(listener, builder.products.Select(d => new Product
			{
				definition = d,
				metadata = new ProductMetadata { localizedTitle = d.id, isoCurrencyCode = "USD", localizedPrice = 0.99m },
				hasReceipt = owned.Contains(d.storeSpecificId)
			}).ToArray());
			EngineHost.NextFrame(() =>
			{
				if (store.products.all.Length == 0)
					listener.OnInitializeFailed(InitializationFailureReason.NoProductsAvailable);
				else
					listener.OnInitialized(store, store);
			});
		}
	}

	class Store : IStoreController, IExtensionProvider, IAppleExtensions
	{
		readonly IStoreListener listener;

		public ProductCollection products { get; private set; }

		public Store(IStoreListener listener, Product[] products)
		{
			this.listener = listener;
			this.products = new ProductCollection { all = products };
		}

		public void InitiatePurchase(string productId)
		{
			// An id that is not in the catalog makes First throw InvalidOperationException here,
			// unlike Unity, which reports it to the listener through OnPurchaseFailed.
			Product product = products.all.First(p => p.definition.id == productId);
			bool paid = ServiceHost.acceptPayments;
			Console.WriteLine(product.definition.storeName + " store: purchase dialog for " + product.definition.storeSpecificId + " (" + product.metadata.localizedPrice + " " + product.metadata.isoCurrencyCode + "): " + (paid ? "paid" : "not paid"));
			EngineHost.NextFrame(() =>
			{
				if (!paid)
				{
					listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
					return;
				}
				if (product.definition.type == ProductType.NonConsumable)
				{
					UnityPurchasing.owned.Add(product.definition.storeSpecificId);
					product.hasReceipt = true;
				}
				listener.ProcessPurchase(new PurchaseEventArgs());
			});
		}

		public T GetExtension<T>() where T : IStoreExtension
		{
			return (T)(IStoreExtension)this;
		}

		public void RestoreTransactions(Action<bool> callback)
		{
			Console.WriteLine("App Store: restore purchases");
			EngineHost.NextFrame(() =>
			{
				foreach (Product product in products.all)
					product.hasReceipt = UnityPurchasing.owned.Contains(product.definition.storeSpecificId);
				callback(true);
			});
		}
	}
}
