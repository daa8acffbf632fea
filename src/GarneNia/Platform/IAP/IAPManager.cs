/*
 * Sells real-money items through Unity Purchasing and redeems each purchase with ChilliConnect.
 * Initialize loads the item list from EconomySettings, registers each product, starts store setup
 * and queues image downloads. The store then calls OnInitialized, which stores the controller and
 * copies prices and titles onto the items. Purchase shows the progress dialog and starts a store
 * purchase. ProcessPurchase sends the receipt to ChilliConnect and keeps the transaction pending
 * until the redeem callback confirms it. Every path through CallPurchaseCompleted or
 * CallPurchaseFailed hides the dialog again, then raises the matching event.
 */
using System;
using System.Collections.Generic;
using ChilliConnect;
using GarneNia.Player;
using GarneNia.Platform.Data;
using elbeRo.General;
using elbeRo.Singleton;
using elbeRo.Platform;
using GarneNia.Platform.BaaS.Requests;
using GarneNia.Platform.ChilliConnect;
using GarneNia.UI.Dialogs;
using SdkCore.MiniJSON;
using UnityEngine;
using UnityEngine.Purchasing;

namespace GarneNia.Platform.IAP
{
    public sealed class IAPManager : AbstractSingleton<IAPManager>, IStoreListener
    {


        /// <summary>
        /// Tag names passed to FilterItemsByTag and matched against a RealMoneyPurchase's tags.
        /// </summary>
        public const string gemsTag = "gems";
        public const string ticketsTag = "tickets";
        public const string specialOfferTag = "special";



        /// <summary>
        /// Set only in OnInitialized; IsInitialized, Purchase and the confirm calls depend on it
        /// being non-null.
        /// </summary>
        IStoreController storeController;

        private string amazonUserId;


        private IExtensionProvider extensions;
        /// <summary>
        /// Each event starts with an empty handler, so raising it needs no null check even when
        /// nothing has subscribed.
        /// </summary>
        public event Action<Product, bool> OnPurchaseCompleteEvent = (a, b) => { };
        public event Action<Product> OnPurchaseFailedEvent = (a) => { };
        public event Action OnPurchaseStarted = () => { };


		/// <summary>
		/// Filled by Initialize and shared by every lookup; GetItem matches its ProductId and
		/// TryGetItemByKey matches its RealMoneyPurchaseKey.
		/// </summary>
		private readonly List<IAPItem> availableItems = new List<IAPItem>();
		public List<IAPItem> AvailableItems { get { return availableItems; } }

        public void Initialize()
        {
            // Clearing first stops a repeated Initialize from adding the items twice.
            availableItems.Clear();
            EconomySettings.Instance.GetRealMoneyIAPItems(availableItems);

			var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());

            //Add products
            for (int i = 0; i < availableItems.Count; i++)
            {
                IAPItem item = availableItems[i];
                // AddProduct with one ID uses it as the store-specific ID as well, which is why
                // GetItem can match storeSpecificId against ProductId later.
                builder.AddProduct(item.ProductId, item.ProductType);
                Debug.Log("Adding iap to builder: " + item.ProductId);
            }

            // Falls back to an empty key when the runtime setting is absent.
            string licenseKey = RuntimePlayerSettings.Get("googleLicenseKey", string.Empty);
            builder.Configure<IGooglePlayConfiguration>().SetPublicKey(licenseKey);

            // Setup finishes asynchronously in OnInitialized or OnInitializeFailed; until then
            // storeController is null.
            UnityPurchasing.Initialize(this, builder);

            // The image downloads start now and do not wait for store setup.
            RequestAdditionalItemData(availableItems);
        }

        /// <summary>
        /// Returns the first item whose RealMoneyPurchaseKey equals key; on a miss, item is null
        /// and the result is false.
        /// </summary>
        public bool TryGetItemByKey(string key, out IAPItem item)
        {
            item = null;
            for (int i = 0; i < availableItems.Count; i++)
            {
                if (availableItems[i].RealMoneyPurchaseKey == key)
                {
                    item = availableItems[i];
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Removes in place the items whose RealMoneyPurchase lacks the tag. Items with no
        /// RealMoneyPurchase are kept. It walks from the end so RemoveAt never shifts an index not
        /// yet visited. For example, with [A, B, C] where only B lacks the tag, index 2 keeps C,
        /// index 1 removes B and index 0 keeps A.
        /// </summary>
        public void FilterItemsByTag(IList<IAPItem> items, string tag)
        {
            int index = items.Count;
            while ((index = index - 1) >= 0)
            {
                IAPItem item = items[index];
                RealMoneyPurchase rmp = EconomySettings.Instance.GetRealMoneyPurchase(item.RealMoneyPurchaseKey);
                if (rmp != null && !rmp.HasTag(tag))
                {
                    items.RemoveAt(index);
                }
            }
        }

        /// <summary>
        /// Needs OnInitialized to have run, since it reads storeController. The dialog shown here
        /// stays up until a complete or failed callback hides it.
        /// </summary>
        public void Purchase(IAPItem item)
        {
            CallPurchaseStarted();

            Product product = storeController.products.WithStoreSpecificID(item.ProductId);

            Debug.Log(string.Format("Purchasing product: {0}", item.ProductId));

            storeController.InitiatePurchase(product);
        }

        /// <summary>
        /// Restores only through the Apple extension, and does nothing before store setup has
        /// finished.
        /// </summary>
        public void Restore()
        {
            // If Purchasing has been initialized ...
            if (IsInitialized() && this.extensions != null)
            {
                // ... request a restore on Apple platforms
                this.extensions.GetExtension<IAppleExtensions>().RestoreTransactions((result) =>
                {
                    if (result)
                    {
                        // This does not mean anything was restored,
                        // merely that the restoration process succeeded.   
                    }
                    else
                    {
                        // Restoration failed.   
                    }
                });
            }
        }

        public bool IsInitialized()
        {
            return this.storeController != null;
        }

        /// <summary>
        /// Called by Unity Purchasing once setup succeeds; it copies each product's localized
        /// title, description, price and currency onto the item with the same ID.
        /// </summary>
        public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
        {
			this.storeController = controller;
            foreach (Product p in this.storeController.products.all)
            {
                IAPItem item = GetItem(p.definition.storeSpecificId);
                item.AddStoreData(p.metadata.localizedTitle, p.metadata.localizedDescription, p.metadata.localizedPriceString, p.metadata.isoCurrencyCode);
            }
            this.amazonUserId = extensions.GetExtension<IAmazonExtensions>().amazonUserId;
            this.extensions = extensions;
        }

        public void OnInitializeFailed(InitializationFailureReason error)
        {
            Debug.LogError("IAPManager initialization failed: " + error);
        }

        /// <summary>
        /// On iOS and Android the receipt goes to ChilliConnect and the method returns Pending. The
        /// store then keeps the transaction until ConfirmPendingPurchase is called in a redeem
        /// callback. In the editor the purchase completes at once with success and is marked
        /// Complete. Any other platform also gets Pending, without a redeem call.
        /// </summary>
        public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
        {

            IAPItem item = GetItem(args.purchasedProduct.definition.storeSpecificId);
            var purchaseKey = item.RealMoneyPurchaseKey;

            Debug.Log(string.Format("Redeeming product: {0} with RMP Key: {1}", args.purchasedProduct.definition.storeSpecificId, purchaseKey));

            if (Application.platform == RuntimePlatform.IPhonePlayer)
            {
                ChilliConnectManager.Sdk.Economy.RedeemAppleIap(
                    purchaseKey,
                    ParseAppleReceipt(args.purchasedProduct.receipt),
                    // Success callback
                    (request, response) =>
                    {
                        OnPurchaseRedeemed(args.purchasedProduct, response.Redeemed, response.Status, response.Rewards);
                    },
                    // Failure callback
                    (request, error) =>
                    {
                        OnPurchaseRedeemFailedApple(args.purchasedProduct, error);
                    }
                );
            }
            else if (Application.platform == RuntimePlatform.Android)
            {
                // Both are filled from the nested Google Play payload before the redeem call.
                string purchaseData, dataSignature;

                ParseGooglePlayReceipt(args.purchasedProduct.receipt, out purchaseData, out dataSignature);

            
                ChilliConnectManager.Sdk.Economy.RedeemGoogleIap(
                    purchaseKey,
                    purchaseData,
                    dataSignature,
                    // Success callback
                    (request, response) =>
                    {
                        OnPurchaseRedeemed(args.purchasedProduct, response.Redeemed, response.Status, response.Rewards);
                    },
                    // Failure callback
                    (request, error) =>
                    {
                        OnPurchaseRedeemFailedGoogle(args.purchasedProduct, error);
                    }
                );
            }
            else if (Application.isEditor)
            {
                Debug.Log("Cannot redeem on this platform.");
                CallPurchaseCompleted(args.purchasedProduct, true);

                return PurchaseProcessingResult.Complete;
            }
            return PurchaseProcessingResult.Pending;
        }

        /// <summary>
        /// ChilliConnect has answered, so the purchase is confirmed with the store whatever
        /// Redeemed says; the success flag only reaches listeners.
        /// </summary>
        private void OnPurchaseRedeemed(Product product, bool success, string status, PurchaseExchange rewards)
        {
            Debug.Log(string.Format("Product redeemed: {0}. Status: {1}", product.definition.storeSpecificId, status));

            // We have to confirm the purchase with the stort after we've successfully purchased the item
            storeController.ConfirmPendingPurchase(product);

            CallPurchaseCompleted(product, success);

            // Refreshes the player's balance and inventory, so granted rewards appear locally.
            RequestUpdate();
        }

        private void RequestUpdate()
        {
            LocalPlayer player = LocalPlayer.Instance;
            
			// The inventory request is chained after the balance request, and only the head of the
			// chain is sent.
			var cbReq = new GetPlayerCurrencyBalanceRequest(player);
			cbReq.ContinueWith(new GetPlayerInventoryRequest(player));
            RequestManager.SendRequest(cbReq);
        }

        /// <summary>
        /// A store-side failure before any redeem; it hides the dialog and notifies listeners
        /// without confirming anything.
        /// </summary>
        public void OnPurchaseFailed(Product product, PurchaseFailureReason error)
        {
            Debug.LogError(string.Format("Product {0} purchase failed. Reason: {1}", product.definition.storeSpecificId, error));
            CallPurchaseFailed(product);
        }

        private void CallPurchaseStarted()
        {
            ProgressDialog.Instance.Show();
            OnPurchaseStarted();
        }


        private void CallPurchaseCompleted(Product product, bool success)
        {
            ProgressDialog.Instance.Hide();
            OnPurchaseCompleteEvent(product, success);
        }

        private void CallPurchaseFailed(Product product)
        {
            ProgressDialog.Instance.Hide();
            OnPurchaseFailedEvent(product);
        }

        /// <summary>
        /// The receipt JSON holds a Payload string that is itself JSON. For example,
        /// {"Payload":"{\"json\":...,\"signature\":...}"} yields the inner json and signature
        /// strings.
        /// </summary>
        private void ParseGooglePlayReceipt(string receipt, out string purchaseData, out string dataSignature)
        {
            var json = (Dictionary<string, object>)Json.Deserialize(receipt);

            // Android
            var serializedGooglePlayReceipt = (string)json["Payload"];
            var payload = (Dictionary<string, object>)Json.Deserialize(serializedGooglePlayReceipt);
            purchaseData = (string)payload["json"];
            dataSignature = (string)payload["signature"];
        }

        /// <summary>
        /// Unlike the Apple path, this does not confirm, so the purchase stays pending with the
        /// store.
        /// </summary>
        public void OnPurchaseRedeemFailedGoogle(Product product, RedeemGoogleIapError error)
        {
            Debug.LogError(string.Format("Product {0} redeem failed. Reason {1}", product.definition.storeSpecificId, error.ErrorDescription));
            CallPurchaseFailed(product);
        }

        /// <summary>
        /// Reads receiptId from the JSON nested inside the receipt's Payload string, the same
        /// double-parse as the Google Play parser.
        /// </summary>
        private void ParseAmazonReceipt(string receipt, out string receiptId)
        {
            var json = (Dictionary<string, object>)Json.Deserialize(receipt);

            // Amazon
            var serializedAmazonReceipt = (string)json["Payload"];
            var payload = (Dictionary<string, object>)Json.Deserialize(serializedAmazonReceipt);

            receiptId = (string)payload["receiptId"];
        }

        public void OnPurchaseRedeemFailedAmazon(Product product, RedeemAmazonIapError error)
        {
            Debug.LogError(string.Format("Product {0} redeem failed. Reason {1}", product.definition.storeSpecificId, error.ErrorDescription));
            CallPurchaseFailed(product);
        }

        /// <summary>
        /// Returns the Payload string from the receipt JSON unchanged.
        /// </summary>
        private string ParseAppleReceipt(string receipt)
        {
            var json = (Dictionary<string, object>)Json.Deserialize(receipt);

            // Apple
            var applePayload = (string)json["Payload"];

            return applePayload;
        }

        /// <summary>
        /// Only an invalid-receipt error confirms the purchase; every other error leaves it
        /// pending, so the store can deliver it again.
        /// </summary>
        public void OnPurchaseRedeemFailedApple(Product product, RedeemAppleIapError error)
        {
            Debug.LogError(string.Format("Product {0} redeem failed. Reason {1}", product.definition.storeSpecificId, error.ErrorDescription));


            //Is error code related to invalid receipt ?
            if (error.ErrorCode == RedeemAppleIapError.Error.IapValidationServiceResponseInvalid)
            {
                //Confirm pending purchase so we don't get purchase restored after calling Restore Purchases
                storeController.ConfirmPendingPurchase(product);
            }
            CallPurchaseFailed(product);
        }

        /// <summary>
        /// Linear search by ProductId; returns null when no item matches.
        /// </summary>
        public IAPItem GetItem(string productId)
        {
            for (var i = 0; i < this.availableItems.Count; i++)
            {
                IAPItem item = this.availableItems[i];
                if (item.ProductId == productId)
                {
                    return item;
                }
            }
            return null;
        }

        /// <summary>
        /// Queues up to two downloads per item, for the small and the large image, and runs them
        /// one after another in a coroutine. Because item is declared inside the loop, each
        /// callback writes to its own item.
        /// </summary>
        private void RequestAdditionalItemData(IList<IAPItem> items)
        {
            RequestQueue queue = new RequestQueue();

            for (int i = 0; i < items.Count; i++)
            {
                IAPItem item = items[i];
                if (!string.IsNullOrEmpty(item.ImageURL))
                {
                    queue.Enqueue(new WWWTexture2DRequest(item.ImageURL, (texture) => { item.SetImage(texture); }));
                }

                if (!string.IsNullOrEmpty(item.LargeImageURL))
                {
                    queue.Enqueue(new WWWTexture2DRequest(item.LargeImageURL, (texture) => { item.SetLargeImage(texture); }));
                }
            }

            elbeRo.General.Coroutine.Create(queue.Request());
        }
    }
}
