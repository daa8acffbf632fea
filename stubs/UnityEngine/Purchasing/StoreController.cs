// Stand-in of Unity IAP (not a store): the initialized store; a purchase fails as unpaid unless Store.PaymentsSucceed is set.
namespace UnityEngine.Purchasing
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using System.Text;
	using System.Text.Json;

	internal sealed class StoreController : IStoreController, IExtensionProvider, IAppleExtensions, IAmazonExtensions
	{
		private readonly IStoreListener listener;
		private readonly List<Product> pending = new List<Product>();
		private readonly List<Product> owned = new List<Product>();

		public StoreController(IStoreListener listener, ConfigurationBuilder builder)
		{
			this.listener = listener;
			this.products = new ProductCollection(builder.Products.Select(d => StoreController.List(d)).ToArray());
		}

		public ProductCollection products { get; private set; }

		public string amazonUserId { get { return Store.UserId; } }

		/// <summary>
		/// Unpaid (the default): OnPurchaseFailed(PaymentDeclined). Paid: the product gets a receipt
		/// and goes to ProcessPurchase; a Pending answer keeps it open until ConfirmPendingPurchase.
		/// A non-consumable the account owns is not sold again: OnPurchaseFailed(DuplicateTransaction).
		/// </summary>
		public void InitiatePurchase(Product product)
		{
			if (product == null || !this.products.all.Contains(product))
			{
				Debug.LogError("Store: no such product.");
				if (product != null)
					this.listener.OnPurchaseFailed(product, PurchaseFailureReason.ProductUnavailable);
				return;
			}

			if (this.pending.Contains(product))
			{
				this.listener.OnPurchaseFailed(product, PurchaseFailureReason.ExistingPurchasePending);
				return;
			}

			if (this.owned.Contains(product))
			{
				this.listener.OnPurchaseFailed(product, PurchaseFailureReason.DuplicateTransaction);
				return;
			}

			if (!Store.PaymentsSucceed)
			{
				this.listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
				return;
			}

			product.transactionID = Guid.NewGuid().ToString("N");
			product.receipt = this.Receipt(product);
			if (product.definition.type != ProductType.Consumable && !this.owned.Contains(product))
				this.owned.Add(product);
			this.Deliver(product);
		}

		public void ConfirmPendingPurchase(Product product)
		{
			this.pending.Remove(product);
		}

		public T GetExtension<T>() where T : IStoreExtension
		{
			return (T)(IStoreExtension)this;
		}

		/// <summary>Hands the products kept (non-consumables and subscriptions paid for) to ProcessPurchase again.</summary>
		public void RestoreTransactions(Action<bool> callback)
		{
			foreach (Product product in this.owned.ToArray())
				this.Deliver(product);
			callback(true);
		}

		private static Product List(ProductDefinition definition)
		{
			decimal price = Store.PriceOf(definition.storeSpecificId);
			string priceString = price.ToString("0.00", System.Globalization.CultureInfo.InvariantCulture) + " " + Store.CurrencyCode;
			return new Product(definition, new ProductMetadata(priceString, definition.storeSpecificId, string.Empty, Store.CurrencyCode, price));
		}

		/// <summary>The product is pending while ProcessPurchase runs, so a confirmation made inside it closes the purchase.</summary>
		private void Deliver(Product product)
		{
			if (!this.pending.Contains(product))
				this.pending.Add(product);
			if (this.listener.ProcessPurchase(new PurchaseEventArgs(product)) == PurchaseProcessingResult.Complete)
				this.pending.Remove(product);
		}

		/// <summary>
		/// The receipt as the platform's store words it: on Android the Payload holds the purchase
		/// "json" and its "signature" (the stand-in signs nothing: the transaction id stands in its place, and
		/// nothing verifies it); elsewhere it is the purchase json in base 64.
		/// </summary>
		private string Receipt(Product product)
		{
			string json = JsonSerializer.Serialize(new Dictionary<string, object>
			{
				{ "orderId", product.transactionID },
				{ "packageName", Application.identifier },
				{ "productId", product.definition.storeSpecificId },
				{ "purchaseTime", DateTimeOffset.UtcNow.ToUnixTimeMilliseconds() },
				{ "purchaseToken", product.transactionID }
			});
			bool android = Application.platform == RuntimePlatform.Android;
			string payload = android
				? JsonSerializer.Serialize(new Dictionary<string, string> { { "json", json }, { "signature", product.transactionID } })
				: Convert.ToBase64String(Encoding.UTF8.GetBytes(json));

			return JsonSerializer.Serialize(new Dictionary<string, string>
			{
				{ "Store", android ? "GooglePlay" : "AppleAppStore" },
				{ "TransactionID", product.transactionID },
				{ "Payload", payload }
			});
		}
	}
}
