/*
 * Runs the in-app purchase shop: a tabbed list of store items filtered by a currency tag ("gems"
 * or "tickets"), one special-offer slot, and animated gem and ticket balances. OnEnable subscribes
 * to item updates, network reachability and the purchase lifecycle, and starts both balance
 * animators; OnDisable reverses all of this and empties the list. Show sends a currency balance
 * request for the local player, selects the tab and shows the dialog. Item updates, regained
 * connectivity and finished purchases go through the base class's deferred UpdateData, which
 * rebuilds the list and the offer together. Switching tabs rebuilds only the list.
 */
using GarneNia.Platform.BaaS.Requests;
using GarneNia.Platform.IAP;
using GarneNia.Player;
using NorleRel.BaaS.Request.Events;
using elbeRo;
using elbeRo.AssetVerifier.Attributes;
using elbeRo.EventSystems;
using elbeRo.EventSystems.Events;
using elbeRo.Extensions;
using elbeRo.Pooling;
using elbeRo.Singleton;
using elbeRo.UI.Transition;
using elbeRo.UI.UGUI;
using System.Linq;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;

namespace GarneNia.UI.Dialogs.IAP
{
    [AddComponentMenu("Raltarix/UI/Dialogs/IAP/Dialogs: IAPShopDialog")]
    public class IAPShopDialog : AbstractDialog<IAPShopDialog>
    {
        /// <summary>
        /// Tag that selects which items are listed; it is compared against "gems" and "tickets" to
        /// set the tabs.
        /// </summary>
        private string currentTag = "tickets";

        [SerializeField, VerifyNotNull]
        [Header("Gems")]
        private GameObject shopGemsButton;
        [SerializeField, VerifyNotNull]
        private Text gems;

        [SerializeField, VerifyNotNull]
        [Header("Tickets")]
        private GameObject shopTicketsButton;
        [SerializeField, VerifyNotNull]
        private Text tickets;

        [SerializeField, VerifyNotNull]
        [Header("Shop Data")]
        private GameObject shopItemPrefab;
        [SerializeField, VerifyNotNull]
        private LayoutGroup shopItemsLayoutGroup;
        [SerializeField, VerifyNotNull]
        private Toggle gemsTab;
        [SerializeField, VerifyNotNull]
        private Toggle ticketsTab;
        [SerializeField, VerifyNotNull]
        private IAPShopSpecialOfferItem specialOffer;

        private TicketsTextAnimator TicketsTextAnimator { get; set; }

        private GemsTextAnimator GemsTextAnimator { get; set; }

        protected override void OnAwake()
        {
            base.OnAwake();
            UGUIEventListener.Get(shopGemsButton).onPointerClick += HandleShopGemsButtonClickEvent;
            UGUIEventListener.Get(shopTicketsButton).onPointerClick += HandleShopTicketsButtonClickEvent;
            // Both animators count one unit every 0.05 seconds.
            TicketsTextAnimator = new TicketsTextAnimator(tickets, 0.05f);
            GemsTextAnimator = new GemsTextAnimator(gems, 0.05f);
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            // The prefab is a template that AddItem clones; it is kept inactive so it never shows
            // up in the list itself.
            shopItemPrefab.SetActive(false);
            AbstractSingleton<EventSystem>.Instance.AddListener<UpdateIAPItemsEvent>(HandleUpdateIAPItemsEvent);
            AbstractSingleton<EventSystem>.Instance.AddListener<NetworkReachabilityEvent>(HandleNetworkReachabilityEvent);
            IAPManager.Instance.OnPurchaseCompleteEvent += HandlePurchaseFinishedEvent;
            IAPManager.Instance.OnPurchaseStarted += HandlePurchaseStartedEvent;
            IAPManager.Instance.OnPurchaseFailedEvent += HandlePurchaseFailedEvent;
            TicketsTextAnimator.HookEvents();
            // Continue resumes the coroutine that Pause in OnDisable left suspended, so reopening
            // the dialog keeps using the same coroutine.
            TicketsTextAnimator.Continue();
            GemsTextAnimator.HookEvents();
            GemsTextAnimator.Continue();
        }

        private void OnDisable()
        {
            AbstractSingleton<EventSystem>.Instance.RemoveListener<UpdateIAPItemsEvent>(HandleUpdateIAPItemsEvent);
            AbstractSingleton<EventSystem>.Instance.RemoveListener<NetworkReachabilityEvent>(HandleNetworkReachabilityEvent);
            IAPManager.Instance.OnPurchaseCompleteEvent -= HandlePurchaseFinishedEvent;
            IAPManager.Instance.OnPurchaseStarted -= HandlePurchaseStartedEvent;
            IAPManager.Instance.OnPurchaseFailedEvent -= HandlePurchaseFailedEvent;
            if (TicketsTextAnimator != null)
            {
                TicketsTextAnimator.UnHookEvents();
                TicketsTextAnimator.Pause();
            }
            if (GemsTextAnimator != null)
            {
                GemsTextAnimator.UnHookEvents();
                GemsTextAnimator.Pause();
            }
            shopItemPrefab.SetActive(false);
            // The list is emptied on disable and rebuilt by the next UpdateData or tab switch.
            ClearShopItemList();
        }

        public void Show(string tag = "gems")
        {
            RequestManager.SendRequest(new GetPlayerCurrencyBalanceRequest(LocalPlayer.Instance));
            // Show defaults to the gems tab.
            currentTag = tag;
            UpdateToggles();
            ShowInternal();
        }

        protected override void UpdateDataInternal()
        {
            UpdateShopItemsList();
            UpdateSpecialOffer();
        }

        private void UpdateShopItemsList()
        {
            ClearShopItemList();
            // Works on a copy, so filtering and sorting leave IAPManager's own collection
            // untouched.
            var shopItems = IAPManager.Instance.AvailableItems.ToList();
            IAPManager.Instance.FilterItemsByTag(shopItems, currentTag);
            // Sorts by DisplayPriority in descending order; for example, priorities 1, 5, 3 become
            // 5, 3, 1.
            shopItems.Sort((a, b) => b.DisplayPriority.CompareTo(a.DisplayPriority));
            for (int i = 0; i < shopItems.Count; i++)
            {
                var item = shopItems[i];
                if (item.IsAvailableInStore)
                {
                    var shopItem = AddItem(item);
                    // The delay uses the sorted index, including skipped items. If item 1 is
                    // unavailable, item 2 still tweens in after 0.2 seconds, which leaves a gap in
                    // the stagger.
                    shopItem.TweenIn(i*0.1f);
                }
            }
        }

        private IAPShopItem AddItem(IAPItem item)
        {
            // Pooled clone placed under the layout group; it is activated because the template is
            // inactive.
            GameObject shopItem = GameObjectPool.Instantiate(shopItemPrefab, shopItemsLayoutGroup.transform);
            shopItem.SetActive(true);
            var shopItemComponent = shopItem.GetComponent<IAPShopItem>();
            shopItemComponent.SetIAPItem(item);
            return shopItemComponent;
        }
        private void ClearShopItemList()
        {
            shopItemsLayoutGroup.ClearItems<IAPShopItem>(false);
        }
        private void UpdateSpecialOffer()
        {
            // Prefers the player's first special offer that is neither expired nor purchased.
            var specialOfferRecord = LocalPlayer.Instance.Record.FindFirstSpecialOffer(s => !s.IsExpired && !s.IsPurchased);
            IAPItem item;
            // Falls back when there is no such offer or its key matches no known IAP item. The
            // fallback picks the first item of the current tag marked IsBest, or else the first
            // item of the tag. It takes items in the manager's order, unsorted, and does not check
            // IsAvailableInStore.
            if (!specialOfferRecord || !IAPManager.Instance.TryGetItemByKey(specialOfferRecord.Key, out item))
            {
                var shopItems = IAPManager.Instance.AvailableItems.ToList();
                IAPManager.Instance.FilterItemsByTag(shopItems, currentTag);
                item = shopItems.FirstOrDefault(i => i.IsBest) ?? shopItems.FirstOrDefault();
            }
            SetSpecialOffer(item);
        }
        private void SetSpecialOffer(IAPItem specialOfferItem)
        {
            // With no item at all, the offer slot is hidden.
            specialOffer.gameObject.SetActive(specialOfferItem != null);
            if (specialOfferItem != null)
            {
                specialOffer.SetIAPItem(specialOfferItem);
            }
        }

        public void HandleNetworkReachabilityEvent(NetworkReachabilityEvent ev)
        {
            // Losing the connection changes nothing; any other reachability value triggers a
            // refresh.
            if (ev.Reachability == NetworkReachability.NotReachable)
            {
                return;
            }
            HandleUpdateIAPItemsEvent(null);
        }
        private void HandleUpdateIAPItemsEvent(UpdateIAPItemsEvent ev)
        {
            UpdateData();
        }
        private void HandlePurchaseFinishedEvent(Product product, bool success)
        {
            // Interaction is re-enabled and the data refreshed regardless of the success flag.
            SetInteractable(true);
            UpdateData();
        }
        private void HandlePurchaseStartedEvent()
        {
            // Disables the dialog for the duration of a purchase; the finished and failed handlers
            // turn it back on.
            SetInteractable(false);
        }
        private void HandlePurchaseFailedEvent(Product product)
        {
            SetInteractable(true);
        }
        private void HandleShopGemsButtonClickEvent(GameObject button)
        {
            SetIAPItemsTag("gems");
        }
        private void HandleShopTicketsButtonClickEvent(GameObject button)
        {
            SetIAPItemsTag("tickets");
        }
        /// <summary>
        /// Turning gems off and turning tickets on both yield "tickets", so the two handlers agree
        /// whichever one fires.
        /// </summary>
        private void HandleGemsToggleEvent(bool toggled)
        {
            SetIAPItemsTag(toggled ? "gems": "tickets");
        }

        private void HandleTicketsToggleEvent(bool toggled)
        {
            SetIAPItemsTag(toggled ? "tickets" : "gems");
        }
        private void ResetScroll()
        {
            var parentScroll = shopItemsLayoutGroup.GetComponentInParent<ScrollRect>();
            if (parentScroll)
            {
                // 0 is the left end, so a new tab starts scrolled to its first item.
                parentScroll.horizontalNormalizedPosition = 0f;
            }
        }
        private void SetIAPItemsTag(string tag)
        {
            ResetScroll();
            currentTag = tag;
            // Rebuilds the list at once rather than through UpdateData; the special offer keeps
            // its previous item.
            UpdateShopItemsList();
            UpdateToggles();
        }
        private void UpdateToggles()
        {
            // Listeners are removed before isOn is set, so the assignments cannot call back into
            // SetIAPItemsTag. Removing before adding also keeps each handler registered only once.
            UnregisterToggleEvents();
            gemsTab.isOn = currentTag == "gems";
            ticketsTab.isOn = currentTag == "tickets";
            RegisterToggleEvents();
        }
        private void RegisterToggleEvents()
        {
            gemsTab.onValueChanged.AddListener(HandleGemsToggleEvent);
            ticketsTab.onValueChanged.AddListener(HandleTicketsToggleEvent);
        }
        private void UnregisterToggleEvents()
        {
            gemsTab.onValueChanged.RemoveListener(HandleGemsToggleEvent);
            ticketsTab.onValueChanged.RemoveListener(HandleTicketsToggleEvent);
        }
    }
}
