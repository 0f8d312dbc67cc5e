// Stand-in for Unity IAP (UnityEngine.Purchasing): no store is reached; every purchase is refused as unpaid unless a test calls UnityPurchasing.SetPaidForTests(true).
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
	public enum ProductType { Consumable }

	public enum PurchaseFailureReason { PaymentDeclined }

	public enum PurchaseProcessingResult { Complete }

	public enum InitializationFailureReason { }

	public class ProductDefinition
	{
		public string id;
	}

	public class Product
	{
		public ProductDefinition definition;
	}

	public class PurchaseEventArgs
	{
		public Product purchasedProduct;
	}

	public interface IStoreController
	{
		void InitiatePurchase(string productId);
	}

	public interface IExtensionProvider
	{
	}

	public interface IPurchasingModule
	{
	}

	public class StandardPurchasingModule : IPurchasingModule
	{
		public static StandardPurchasingModule Instance()
		{
			return new StandardPurchasingModule();
		}
	}

	public interface IStoreListener
	{
		void OnInitialized(IStoreController controller, IExtensionProvider extensions);
		void OnInitializeFailed(InitializationFailureReason error);
		PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
		void OnPurchaseFailed(Product product, PurchaseFailureReason reason);
	}

	public class ConfigurationBuilder
	{
		internal readonly List<string> ids = new List<string>();

		public static ConfigurationBuilder Instance(IPurchasingModule module)
		{
			return new ConfigurationBuilder();
		}

		public ConfigurationBuilder AddProduct(string id, ProductType type)
		{
			ids.Add(id);
			return this;
		}
	}

	public static class UnityPurchasing
	{
		private static bool paid;

		/// <summary>Calls listener.OnInitialized at once with a controller for the builder's products and no extensions; it never fails.</summary>
		public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
		{
			listener.OnInitialized(new StoreController(listener, new List<string>(builder.ids)), null);
		}

		public static void SetPaidForTests(bool paid)
		{
			UnityPurchasing.paid = paid;
		}

		private class StoreController : IStoreController
		{
			private readonly IStoreListener listener;
			private readonly List<string> ids;

			public StoreController(IStoreListener listener, List<string> ids)
			{
				this.listener = listener;
				this.ids = ids;
			}

			/// <summary>A known product is processed when paid; otherwise, or for an unknown id, the purchase fails as PaymentDeclined.</summary>
			public void InitiatePurchase(string productId)
			{
				Product product = new Product();
				product.definition = new ProductDefinition();
				product.definition.id = productId;
				if (paid && ids.Contains(productId)) {
					PurchaseEventArgs e = new PurchaseEventArgs();
					e.purchasedProduct = product;
					listener.ProcessPurchase(e);
				} else {
					listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
				}
			}
		}
	}
}
