/*
 * Shows one episode as a list item. SetStory stores the episode and refreshes the title, thumbnail
 * and the locked, play, unlock and completed widgets. While enabled, the item listens for global
 * purchase, inventory, metadata and episode-reset events and re-runs those refreshes, and it hooks
 * click handlers on the play, unlock and grey-out blocker objects. A click leads to the loading
 * dialog, the unlock dialog or a message box. Blocker clicks also ask the server for the player's
 * inventory. These requests are throttled by a timer that Update advances and the click handler
 * resets.
 */
using UnityEngine;
using UnityEngine.UI;
using ChilliConnect;
using elbeRo.AssetVerifier.Attributes;
using elbeRo.EventSystems;
using elbeRo.Extensions;
using elbeRo.General;
using elbeRo.UI.UGUI;
using GarneNia.Debugging;
using GarneNia.Platform;
using GarneNia.Platform.BaaS.Requests;
using GarneNia.Platform.BaaS.Requests.Events;
using GarneNia.Platform.Data;
using GarneNia.Player;
using GarneNia.StorySystem;
using GarneNia.UI.Dialogs;

namespace GarneNia.UI.Menus
{
    [AddComponentMenu("Raltarix/UI/Menus/Menus: Story Item")]
    public class StoryItem : CachedMonoBehaviour
    {
        [SerializeField, VerifyNotNull]
        private RawImage storyImage;
        [SerializeField, VerifyNotNull]
        private Text storyNameText;

        /// <summary>
        /// Shown only while the episode is available but not yet unlocked; see UpdateLockedState.
        /// </summary>
        [SerializeField, VerifyNotNull]
        private GameObject unlockButton;
        [SerializeField, VerifyNotNull]
        private GameObject playButton;

        [SerializeField, VerifyNotNull]
        private GameObject comingSoonContainer;
        /// <summary>
        /// Covers the item when the parent story is locked or the episode is not playable; clicking
        /// it runs HandleBlockerButtonClickEvent.
        /// </summary>
        [SerializeField, VerifyNotNull]
        private GameObject greyOutBlocker;

        [SerializeField, VerifyNotNull]
        private GameObject completedContainer;
        [SerializeField, VerifyNotNull]
        private Text completedText;

        /// <summary>
        /// The idea here is to prevent spamming the server repeatedly with requests. Set to 10 seconds for a bit of server leniency.
        /// </summary>
        private const float minTimeBetweenBlockerRequests = 10f;
        /// <summary>
        /// Set to max by default so requests can be sent upon load. Then set to zero to start the timer.
        /// </summary>
        private float blockerRequestTimer = minTimeBetweenBlockerRequests;

        public EpisodeMetadata Episode { get; private set; }

        protected override void OnEnable()
        {
            // The base class's enable logic runs before any listener is added.
            base.OnEnable();

            // See comment on minTimeBetweenBlockerRequests for why this is being set at the start,
            // and reset to zero after use.
            blockerRequestTimer = minTimeBetweenBlockerRequests;

            // completedText may be unassigned, so the localized "completed" label is set only when
            // it exists.
            if (completedText)
            {
                completedText.text = "StoryItem.OnComplete".GetLocalized();
            }

            // Listeners
            EventSystem.Instance.AddListener<MakeVirtualPurchaseEvent>(HandleVirtualPurchaseEvent);
            // Each listener added here is removed in OnDisable, so an item that is enabled and
            // disabled repeatedly has at most one subscription per event.
            EventSystem.Instance.AddListener<InventoryReceivedEvent>(HandleInventoryReceivedEvent);
            EventSystem.Instance.AddListener<MetaDataReceivedEvent>(HandleMetaDataReceivedEvent);
            EventSystem.Instance.AddListener<EpisodeResetEvent>(HandleEpisodeResetEvent);

            // Click handlers go on the listener that UGUIEventListener.Get returns for each button
            // object, and OnDisable removes them the same way.
            UGUIEventListener.Get(playButton).onPointerClick += HandlePlayButtonClickEvent;
            UGUIEventListener.Get(unlockButton).onPointerClick += HandleUnlockButtonClickEvent;
            UGUIEventListener.Get(greyOutBlocker).onPointerClick += HandleBlockerButtonClickEvent;
        }

        private void OnDisable()
        {
            EventSystem.Instance.RemoveListener<MakeVirtualPurchaseEvent>(HandleVirtualPurchaseEvent);
            EventSystem.Instance.RemoveListener<InventoryReceivedEvent>(HandleInventoryReceivedEvent);
            EventSystem.Instance.RemoveListener<MetaDataReceivedEvent>(HandleMetaDataReceivedEvent);
            EventSystem.Instance.RemoveListener<EpisodeResetEvent>(HandleEpisodeResetEvent);

            UGUIEventListener.Get(playButton).onPointerClick -= HandlePlayButtonClickEvent;
            UGUIEventListener.Get(unlockButton).onPointerClick -= HandleUnlockButtonClickEvent;
            UGUIEventListener.Get(greyOutBlocker).onPointerClick -= HandleBlockerButtonClickEvent;
        }

        public void Update()
        {
            // Scaled frame time accumulates here. After a blocker request resets the timer to 0,
            // the next request is allowed once about 10 s of frames have passed.
            blockerRequestTimer += Time.deltaTime;
        }

        /// <summary>
        /// Every event and click handler reads Episode, so this must run before the item receives
        /// events or clicks.
        /// </summary>
        public void SetStory(EpisodeMetadata episodeInformation)
        {
            Episode = episodeInformation;

            UpdateTitleAndPreview();
            UpdateLockedState();
        }

        private void UpdateTitleAndPreview()
        {
            storyNameText.text = Episode.Title;
            storyImage.ApplyTexture(Episode.ImageThumbnail);
        }

        /// <summary>
        /// In debug builds only the play button shows. Otherwise, for example, an available,
        /// unlocked episode whose record is finished shows the completed container and hides both
        /// play and unlock. An available, locked episode shows unlock. The coming-soon container is
        /// hidden in every case.
        /// </summary>
        private void UpdateLockedState()
        {
            if (FDebug.IsDebugBuild)
            {
                greyOutBlocker.SetActive(false);
                unlockButton.SetActive(false);
                playButton.SetActive(true);
            }
            else
            {
                bool isUnlocked = Episode.IsEpisodeUnlocked;
                StoryRecord record = Episode.PlayerEpisodeRecord;

                // completedContainer is optional. A null record counts as not finished.
                if (completedContainer)
                {
                    completedContainer.SetActive(record != null && record.IsFinished);
                }

                greyOutBlocker.SetActive(!Episode.ParentStory.IsStoryUnlocked || !Episode.IsEpisodePlayable);
                unlockButton.SetActive(Episode.Available && !isUnlocked);
                // Play stays hidden once the episode is finished, so a finished episode can't be
                // started again from this item.
                playButton.SetActive(Episode.Available && isUnlocked && (record == null || !record.IsFinished));
            }

            comingSoonContainer.SetActive(false);
        }

        /// <summary>
        /// Refreshes only when the purchase's rewards include this episode's item key; other
        /// purchases leave the item unchanged.
        /// </summary>
        private void HandleVirtualPurchaseEvent(MakeVirtualPurchaseEvent @event)
        {
            PurchaseInventoryExchange itemRecord;
            if (@event.TryGetRewardItem(Episode.ItemKey, out itemRecord))
            {
                UpdateLockedState();
            }
        }

        private void HandleInventoryReceivedEvent(InventoryReceivedEvent @event)
        {
            UpdateLockedState();
        }

        /// <summary>
        /// Metadata changes refresh only the title and thumbnail, not the lock state.
        /// </summary>
        private void HandleMetaDataReceivedEvent(MetaDataReceivedEvent events)
        {
            UpdateTitleAndPreview();
        }

        private void HandlePlayButtonClickEvent(GameObject button)
        {
            // In debug builds an unlock request is sent and the loading dialog opens at once,
            // without waiting for the response.
            if (FDebug.IsDebugBuild)
            {
                RequestManager.SendRequest(new UnlockEpisodeRequest(LocalPlayer.Instance, Episode));
                LoadingDialog.Instance.Show(Episode);
            }
            else
            {
                // The previous episode is read only when this is not the first episode. Example:
                // for a third episode whose second has no record, the "not finished" message is
                // shown.
                StoryRecord previousRecord = Episode.IsFirstEpisodeInStory ? null : Episode.PreviousEpisode.PlayerEpisodeRecord;
                if (Episode.IsFirstEpisodeInStory || (previousRecord != null && previousRecord.IsFinished))
                {
                    StartOrUnlockEpisode();
                }
                else
                {
                    MessageUtility.ShowPreviousEpisodeNotFinishedMessageBox();
                }
            }
        }

        private void HandleEpisodeResetEvent(EpisodeResetEvent @event)
        {
            // Matches by reference, so only a reset of this exact EpisodeMetadata instance
            // refreshes this item.
            if (@event.Episode == Episode)
            {
                UpdateLockedState();
            }
        }


        /// <summary>
        /// Unlocking needs the previous episode to be unlocked, while playing needs it to be
        /// finished. Already-unlocked episodes ignore the click.
        /// </summary>
        private void HandleUnlockButtonClickEvent(GameObject button)
        {
            if (!Episode.IsEpisodeUnlocked)
            {
                EpisodeMetadata previousEpisode = Episode.PreviousEpisode;
                if (Episode.IsFirstEpisodeInStory || (previousEpisode != null && previousEpisode.IsEpisodeUnlocked))
                {
                    StoryUnlockDialog.Instance.Show(Episode);
                }
                else
                {
                    MessageUtility.ShowPreviousEpisodeNotUnlockedMessageBox();
                }
            }
        }

        private void HandleBlockerButtonClickEvent(GameObject button)
        {
            // The locked message appears on every blocker click, even when the throttle below
            // stops the server request.
            MessageBoxDialog.Instance.Show("StoryItem.Locked.Title".GetLocalized(), "StoryItem.Locked.Content".GetLocalized(),
                new MessageBoxDialog.ButtonCallback("Button.Label.OK".GetLocalized()));

            if (blockerRequestTimer >= minTimeBetweenBlockerRequests)
            {
                // The timer is reset before the request is sent, so more taps within 10 s only
                // show the message.
                blockerRequestTimer = 0f;

                GetPlayerInventoryRequest inventoryRequest = new GetPlayerInventoryRequest(LocalPlayer.Instance);
                RequestManager.SendRequest(inventoryRequest, (r) =>
               {
                   if (r.HasError)
                   {
                       MessageUtility.ShowOKMessageBox("Sorry", "It appears the server is experiencing heavy traffic, please try again shortly.");
                   }
                   else
                   {
                       // Only episodes flagged as first in their story go further. A null
                       // PreviousEpisode leads to unlock requests for any missing story or episode
                       // inventory item. Otherwise a story unlock is sent only when the episode is
                       // playable but its story is still locked.
                       if (Episode.IsFirstEpisodeInStory)
                       {
                           EpisodeMetadata previousEpisode = Episode.PreviousEpisode;
                           bool firstEpisodeInStory = previousEpisode == null;
                           if (firstEpisodeInStory)
                           {
                               // These inventory lookups run in the callback, after the inventory
                               // request returned without error.
                               if (EconomySettings.Instance.GetPlayerInventoryItem<StoryPlayerInventoryItem>(Episode.ParentStory.ItemKey) == null)
                               {
                                   RequestManager.SendRequest(new UnlockStoryRequest(LocalPlayer.Instance, Episode.ParentStory));
                               }

                               if (EconomySettings.Instance.GetPlayerInventoryItem<EpisodePlayerInventoryItem>(Episode.ItemKey) == null)
                               {
                                   RequestManager.SendRequest(new UnlockEpisodeRequest(LocalPlayer.Instance, Episode));
                               }
                           }
                           else
                           {
                               if (Episode.IsEpisodePlayable && !Episode.ParentStory.IsStoryUnlocked)
                               {
                                   RequestManager.SendRequest(new UnlockStoryRequest(LocalPlayer.Instance, Episode.ParentStory));
                               }
                           }
                       }
                   }
               });
            }
        }

        /// <summary>
        /// A locked episode opens the unlock dialog instead of loading, so play clicks from the
        /// locked state go through unlocking first.
        /// </summary>
        private void StartOrUnlockEpisode()
        {
            if (!Episode.IsEpisodeUnlocked)
            {
                StoryUnlockDialog.Instance.Show(Episode);
            }
            else
            {
                StartEpisode();
            }
        }

        private void StartEpisode()
        {
            LoadingDialog.Instance.Show(Episode);
        }

        /// <summary>
        /// Clears the bound episode so a pooled item holds none until SetStory is called again, and
        /// removes the play and unlock click handlers.
        /// </summary>
        private void OnReturnedToPool()
        {
            Episode = null;

            UGUIEventListener.Get(playButton).onPointerClick -= HandlePlayButtonClickEvent;
            UGUIEventListener.Get(unlockButton).onPointerClick -= HandleUnlockButtonClickEvent;
        }
    }
}
