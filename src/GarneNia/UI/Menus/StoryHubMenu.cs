/*
 * Runs the story hub screen. Activate creates and hooks the tickets and gems text animators, then
 * rebuilds the season list from economy metadata sorted by story number, picks a season and
 * scrolls to it. SelectSeason is reached from that rebuild and from the scroller's OnSnapped
 * event. Tapping a season only scrolls to it. While enabled, the menu plays hub music, checks the
 * daily advert button once a second, and rebuilds the season list whenever an episode is reset.
 * Buttons open the shop, the options dialog, or an ad confirmation; an ad that does not fail
 * records the watch time and sends a ticket replenish request.
 */
using GarneNia.Platform;
using GarneNia.Platform.Ads;
using GarneNia.Platform.BaaS.Request;
using GarneNia.Platform.BaaS.Requests;
using GarneNia.Platform.BaaS.Requests.Events;
using GarneNia.Platform.Data;
using GarneNia.Platform.Social;
using GarneNia.Player;
using GarneNia.UI.Dialogs;
using GarneNia.UI.Dialogs.IAP;
using elbeRo.AssetVerifier.Attributes;
using elbeRo.Audio;
using elbeRo.EventSystems;
using elbeRo.Extensions;
using elbeRo.Pooling;
using elbeRo.Singleton;
using elbeRo.UI.UGUI;
using elbeRo.UI.UGUI.Components;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.Serialization;
using UnityEngine.UI;

namespace GarneNia.UI.Menus
{
    /// <summary>
    /// A class representing the Story Hub menu.
    /// </summary>
    [AddComponentMenu("Raltarix/UI/Menus/Menu: Story Hub")]
    public class StoryHubMenu : AbstractMenu
    {
        [SerializeField, VerifyNotNull, Header("Gems")] private GameObject shopGemsButton;
        [SerializeField, VerifyNotNull] private Text gems;

        /// <summary>
        /// Unlike the other references, this one is optional: every use is null-checked, so the
        /// menu runs without a daily advert button.
        /// </summary>
        [SerializeField, Header("Tickets")] private GameObject dailyAdvertButton;
        [SerializeField, VerifyNotNull] private GameObject shopTicketsButton;
        [SerializeField, VerifyNotNull] private Text tickets;

        /// <summary>
        /// Template cloned once per season through GameObjectPool; OnEnable deactivates it so the
        /// template itself stays hidden.
        /// </summary>
        [SerializeField, VerifyNotNull, Header("Story List")] private GameObject seasonItemPrefab;
        [SerializeField, VerifyNotNull] private LayoutGroup seasonContentParent;
        [SerializeField, VerifyNotNull] private ScrollRect seasonScrollList;

        [SerializeField, VerifyNotNull, Header("Misc")] private GameObject optionsButton;
        [SerializeField, VerifyNotNull] private EpisodeList episodeList;
        [SerializeField, VerifyNotNull] private ComingSoonList comingSoonList;

        [SerializeField, VerifyNotNull] private AudioObject storyHubMusic;

        /// <summary>
        /// Handle returned by AudioManager.Play; OnDisable stops it and clears it.
        /// </summary>
        private AudioObjectComponent musicInstance;

        private Coroutine dailyAdvertCoroutine;

        /// <summary>
        /// True only when the player lacks even one ticket and AdsManager allows the daily ad right
        /// now.
        /// </summary>
        public bool WatchDailyAdButtonActive { get { return !LocalPlayer.Instance.HasEnoughTickets(1) && AdsManager.CanWatchDailyAd; } }

        private TicketsTextAnimator TicketsTextAnimator { get; set; }

        private GemsTextAnimator GemsTextAnimator { get; set; }

        /// <summary>
        /// This function is called when the script is loaded.
        /// </summary>
        protected override void Awake()
        {
            // Click and snap listeners are attached once here rather than on each enable, so they
            // stay for the lifetime of the component.
            base.Awake();

            if (dailyAdvertButton != null)
            {
                UGUIEventListener.Get(dailyAdvertButton).onPointerClick += HandleWatchAdButtonClickEvent;
            }
            UGUIEventListener.Get(shopGemsButton).onPointerClick += HandleShopGemsButtonClickEvent;
            UGUIEventListener.Get(shopTicketsButton).onPointerClick += HandleShopTicketsButtonClickEvent;
            UGUIEventListener.Get(optionsButton).onPointerClick += HandleOptionsButtonClickEvent;

            seasonScrollList.GetComponent<ScrollSnapToChildren>().OnSnapped += HandleSeasonSelectedEvent;
        }

        /// <summary>
        /// Use this method to authenticate the user with social networks.
        /// </summary>
        private void Start()
        {
            if (!AchievementsManager.Instance.IsAuthenticated)
            {
                AchievementsManager.Instance.Login();
            }
        }

        /// <summary>
        /// This function is called when the object becomes enabled and active.
        /// </summary>
        protected override void OnEnable()
        {
            base.OnEnable();

            // Clones made in AddSeason start from this inactive state, which is why AddSeason
            // activates each one.
            seasonItemPrefab.SetActive(false);

            // Add event listeners
            EventSystem.Instance.AddListener<EpisodeResetEvent>(HandleEpisodeResetEvent);

            // Start music
            musicInstance = AudioManager.Play(storyHubMusic, null);

            // Start periodically updating daily advert button active state
            dailyAdvertCoroutine = StartCoroutine(PeriodicallyUpdateDailyAdvertButton());

            // OnEnable and OnDisable call the animators directly, so they depend on Activate
            // having created them first.
            TicketsTextAnimator.Continue();
            GemsTextAnimator.Continue();
        }

        /// <summary>
        /// This function is called when the behaviour becomes disabled.
        /// </summary>
        private void OnDisable()
        {
            // Remove event listeners
            EventSystem.Instance.RemoveListener<EpisodeResetEvent>(HandleEpisodeResetEvent);

            // Uses Unity's implicit bool, so a destroyed audio component is treated the same as a
            // missing one.
            if (musicInstance)
            {
                musicInstance.Stop();
                musicInstance = null;
            }
            // The handle is null until OnEnable has started the coroutine once.
            if (dailyAdvertCoroutine != null)
                StopCoroutine(dailyAdvertCoroutine);

            TicketsTextAnimator.Pause();
            GemsTextAnimator.Pause();
        }

        /// <summary>
        /// Use this method to activate the current menu.
        /// </summary>
        public override void Activate(Action onComplete = null)
        {
            // Animators are created on the first Activate and reused afterwards; each Activate
            // hooks their events and Deactivate unhooks them, so the two calls stay paired.
            if (TicketsTextAnimator == null)
            {
                TicketsTextAnimator = new TicketsTextAnimator(tickets);
            }
            TicketsTextAnimator.HookEvents();

            if (GemsTextAnimator == null)
            {
                GemsTextAnimator = new GemsTextAnimator(gems);
            }
            GemsTextAnimator.HookEvents();

            base.Activate(onComplete);

            // The season list is rebuilt from current metadata on every activation.
            UpdateData();
        }

        /// <summary>
        /// Use this method to deactivate the menu.
        /// </summary>
        public override void Deactivate(Action onComplete = null)
        {

            TicketsTextAnimator.UnHookEvents();
            GemsTextAnimator.UnHookEvents();

            base.Deactivate(onComplete);
        }

        private IEnumerator PeriodicallyUpdateDailyAdvertButton()
        {
            // Runs until StopCoroutine in OnDisable, so a change in tickets or ad availability
            // shows on the button within about one second.
            while (true)
            {
                if (dailyAdvertButton != null)
                    dailyAdvertButton.SetActive(WatchDailyAdButtonActive);
                yield return new WaitForSeconds(1f);
            }
        }

        /// <summary>
        /// Use this method to update the menu data.
        /// </summary>
        private void UpdateData()
        {
            UpdateSeasonList();
        }

        /// <summary>
        /// Use this method to populate the season list.
        /// </summary>
        private void UpdateSeasonList()
        {
            ClearSeasonList();

            SeasonItem selectable = null;
            // Sorted by ascending StoryNumber, so season items are added in that order.
            IOrderedEnumerable<StoryMetadata> allSortedSeason =
                EconomySettings.Instance.GetAllMetadata<StoryMetadata>().OrderBy(a => a.StoryNumber);
            foreach (StoryMetadata season in allSortedSeason)
            {
                SeasonItem item = AddSeason(season);
                // The first season is always taken, then each later season that has a player
                // inventory item and is available replaces it, so the last such season wins.
                // Example: seasons 0, 1 and 2 where the player owns 0 and 1 and both are available
                // gives season 1; if none is owned, season 0 stays selected.
                if (selectable == null || (EconomySettings.Instance.GetPlayerInventoryItem<StoryPlayerInventoryItem>(season.ItemKey) != null && season.IsStoryAvailable))
                {
                    selectable = item;
                }
            }

            if (selectable != null)
            {
                SelectSeason(selectable);
                // StoryNumber is used directly as a child index, so this scroll lands correctly
                // only when story numbers match the zero-based positions of the active season
                // items.
                ScrollSeasonTabsToIndex(selectable.Season.StoryNumber);
            }
        }

        /// <summary>
        /// Use this method to add a season to the season list.
        /// </summary>
        private SeasonItem AddSeason(StoryMetadata season)
        {
            // The clone comes from the pool and is placed under the content parent, after any
            // items left by earlier rebuilds were cleared.
            GameObject go = GameObjectPool.Instantiate(seasonItemPrefab, seasonContentParent.transform);
            go.SetActive(true);

            SeasonItem item = go.GetComponent<SeasonItem>();

            // A tap only scrolls to the item; the season is then chosen by the snap handler.
            UGUIEventListener.Get(go).onPointerClick += HandleSeasonTappedEvent;

            item.SetSeason(season);

            return item;
        }

        /// <summary>
        /// Use this method to clear the season list.
        /// </summary>
        private void ClearSeasonList()
        {
            seasonContentParent.ClearItems<SeasonItem>(false);
        }

        /// <summary>
        /// Use this method to select a season.
        /// </summary>
        private void SelectSeason(SeasonItem seasonItem)
        {
            StoryMetadata season = seasonItem.Season;
            // A season announced before it has episodes shows its description in the coming soon list.
            bool comingSoon = season.EpisodeMetadata.Count == 0;

            // Exactly one of the two lists is active, and only that list receives the season.
            comingSoonList.gameObject.SetActive(comingSoon);
            episodeList.gameObject.SetActive(!comingSoon);
            (comingSoon ? (AbstractSeasonContent)comingSoonList : episodeList).SetSeason(season);
        }

        /// <summary>
        /// Use this method to confirm and show the daily advert.
        /// </summary>
        private void HandleWatchAdButtonClickEvent(GameObject button)
        {
            // The ad starts only after the player confirms the message box.
            MessageUtility.ShowConfirmShowAnAdMessageBox(() =>
            {
                Debug.Log("Pre ad watch");
                AdsManager.ShowUnityAd(AdResultCallback, "reduceWaitTime", AdPlayType.kForceAdToPlay);
            });
        }

        private void AdResultCallback(ShowResult result)
        {
            // Any result other than Failed, including a skipped ad, counts as watched.
            if (result == ShowResult.Failed) return;
            // Stores local time; WatchDailyAdButtonActive reads ad availability through AdsManager
            // on the next poll.
            AdsManager.LastWatchedDailyAdDateTime = DateTime.Now;
            RequestManager.SendRequest(new ModifyTicketReplenishTime(LocalPlayer.Instance, null));
        }

        private void HandleShopGemsButtonClickEvent(GameObject button)
        {
            IAPShopDialog.Instance.Show("gems");
        }

        private void HandleShopTicketsButtonClickEvent(GameObject button)
        {
            IAPShopDialog.Instance.Show("tickets");
        }

        /// <summary>
        /// HandleOptionsButtonClickEvent
        /// </summary>
        /// <param name="button"></param>
        private void HandleOptionsButtonClickEvent(GameObject button)
        {
            OptionsDialog.Instance.Show();
        }

        private void HandleEpisodeResetEvent(EpisodeResetEvent @event)
        {
            // A reset can change inventory and availability, so the whole list is rebuilt and the
            // selection rule runs again.
            UpdateSeasonList();
        }

        /// <summary>
        /// HandleSeasonSelectedEvent
        /// </summary>
        private void HandleSeasonSelectedEvent(Transform selection)
        {
            // The snapped transform is expected to carry a SeasonItem component.
            SeasonItem item = selection.GetComponent<SeasonItem>();

            SelectSeason(item);
        }

        /// <summary>
        /// HandleSeasonTappedEvent
        /// </summary>
        private void HandleSeasonTappedEvent(GameObject button)
        {
            SeasonItem item = button.GetComponent<SeasonItem>();

            ScrollSeasonTabsToIndex(item.Season.StoryNumber);
        }

        /// <summary>
        /// Use this method to scroll to the season list to the given index.
        /// </summary>
        private void ScrollSeasonTabsToIndex(int index)
        {
            // The pooled list is disposed at the end of the using block, so it must not be kept
            // beyond this method.
            using (CachedList<RectTransform> childs = CachedList<RectTransform>.Get())
            {
                // Only active children are collected, so inactive items, such as the hidden
                // template, do not count toward the index.
                seasonContentParent.GetComponent<RectTransform>().GetActivateChilds(childs);

                ScrollSnapToChildren scroller = seasonScrollList.GetComponent<ScrollSnapToChildren>();
                if (scroller)
                {
                    // When a snap scroller is present, the scroll is handed to it.
                    scroller.Snap(childs, childs[index]);
                }
                else
                {
                    // Without a snap scroller, the index is mapped onto a 0 to 1 range. Example:
                    // with 5 items, index 2 gives 2 / 4 = 0.5. A single item gives 0, which avoids
                    // dividing by zero.
                    float scrollPosition = childs.Count > 1 ? (float)index / (childs.Count - 1) : 0f;
                    seasonScrollList.horizontalNormalizedPosition = scrollPosition;
                }
            }
        }

        /// <summary>
        /// Use this method to get the closest season transform.
        /// </summary>
        /// <returns>The closest season transform.</returns>
        private RectTransform GetClosestScrollViewChildTransform(IList<RectTransform> activeChilds)
        {
            // Fills the caller's list with the active children, then returns whichever of them the
            // scroll rect finds closest.
            seasonContentParent.GetComponent<RectTransform>().GetActivateChilds(activeChilds);

            return seasonScrollList.GetClosestTransform(activeChilds);
        }
    }
}
