// Stand-in for Unity IAP (UnityEngine.Purchasing) and the store behind it (billing): the store
// serves the products and prices it was initialised with and answers every purchase unpaid.
// UnityPurchasing.PayNextPurchase, a call of this stand-in only, makes the next purchase paid.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Purchasing
{
	public class ProductDefinition
	{
		public string id;
	}

	public class ProductMetadata
	{
		public string localizedPriceString;
	}

	public class Product
	{
		public ProductDefinition definition;
		public ProductMetadata metadata;

		public Product(string id, string localizedPriceString)
		{
			definition = new ProductDefinition { id = id };
			metadata = new ProductMetadata { localizedPriceString = localizedPriceString };
		}
	}

	public class ProductCollection
	{
		public readonly Product[] all;

		public ProductCollection(IEnumerable<Product> products) { all = products.ToArray(); }

		public Product WithID(string id) { return all.FirstOrDefault(p => p.definition.id == id); }
	}

	public enum PurchaseProcessingResult { Complete, Pending }

	public enum PurchaseFailureReason { PaymentDeclined }

	public class PurchaseEventArgs
	{
		public Product purchasedProduct;
	}

	public interface IStoreController
	{
		ProductCollection products { get; }
		void InitiatePurchase(string productId);
	}

	public interface IStoreListener
	{
		void OnInitialized(IStoreController controller);
		PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
		void OnPurchaseFailed(Product product, PurchaseFailureReason reason);
	}

	public static class UnityPurchasing
	{
		private static bool payNext;

		public static void Initialize(IStoreListener listener, IEnumerable<Product> catalogue)
		{
			listener.OnInitialized(new Store(listener, catalogue));
		}

		public static void PayNextPurchase() { payNext = true; }

		private sealed class Store : IStoreController
		{
			private readonly IStoreListener listener;

			public Store(IStoreListener listener, IEnumerable<Product> catalogue)
			{
				this.listener = listener;
				products = new ProductCollection(catalogue);
			}

			public ProductCollection products { get; private set; }

			public void InitiatePurchase(string productId)
			{
				Product product = products.WithID(productId);
				if (!payNext)
				{
					listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
					return;
				}
				payNext = false;
				// Answers before InitiatePurchase returns and ignores the returned result; Unity's
				// store answers later and delivers a Pending purchase again until it is confirmed.
				listener.ProcessPurchase(new PurchaseEventArgs { purchasedProduct = product });
			}
		}
	}
}
