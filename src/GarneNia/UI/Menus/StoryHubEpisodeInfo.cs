using GarneNia.Extensions;
using GarneNia.Platform.BaaS.Requests;
using GarneNia.Platform.BaaS.Requests.Events;
using GarneNia.Platform.Data;
using GarneNia.Player;
using GarneNia.StorySystem;
using GarneNia.UI.Dialogs;
using elbeRo.AssetVerifier.Attributes;
using elbeRo.EventSystems;
using elbeRo.Extensions;
using elbeRo.General;
using elbeRo.Singleton;
using elbeRo.UI.Transition;
using elbeRo.UI.UGUI;
using elbeRo.UI.Window;
using System;
using System.ComponentModel;
using UnityEngine;
using UnityEngine.Serialization;
using UnityEngine.UI;
using ITransitionContainer = elbeRo.UI.Transition.ITransitionContainer;
using ITransitionContainerExtension = elbeRo.UI.Transition.ITransitionContainerExtension;

namespace GarneNia.UI.Menus
{
    /// <summary>
    /// Panel for one episode of the selected season. Record is null while a plain description is
    /// shown, and every Update method handles that case.
    /// </summary>
    public class StoryHubEpisodeInfo : CachedMonoBehaviour, ITransitionContainer, IWindow
    {
        public event Action<IWindow> OnActivationCompleted;
        public event Action<IWindow> OnDeactivationCompleted;

        [SerializeField, VerifyNotNull] private Text descriptionText;
        [SerializeField, VerifyNotNull, Header("Progress")] private GameObject progressContainer;
        [SerializeField, VerifyNotNull] private Text progressText;
        [SerializeField, VerifyNotNull] private Slider progressSlider;
        [SerializeField, VerifyNotNull, Header("Progress")] private GameObject costsContainer;
        [SerializeField, VerifyNotNull] private Text costsText;
        [SerializeField, VerifyNotNull, Header("Reset")] private GameObject resetButton;

        private AbstractTransition[] cachedTransitions;
        private CanvasGroup cachedCanvasGroup;

        /// <summary>
        /// Gets the episode record.
        /// </summary>
        public EpisodeMetadata Record { get; private set; }

        /// <summary>
        /// Gets the transition array.
        /// </summary>
        public AbstractTransition[] Transitions
        {
            get
            {
                // The lookup runs once and includes inactive children, so transitions under
                // objects hidden at first access are still found. Later-added children are never
                // picked up.
                if (cachedTransitions == null)
                {
                    cachedTransitions = GetComponentsInChildren<AbstractTransition>(true);
                }

                return cachedTransitions;
            }
        }

        /// <summary>
        /// Gets the game object.
        /// </summary>
        public UnityEngine.Object Object
        {
            get
            {
                return gameObject;
            }
        }

        /// <summary>
        /// Gets a value indicating whether this window is still pending for activation.
        /// </summary>
        public bool IsPending
        {
            get
            {
                // The panel never waits on anything before activating, so it always reports not
                // pending.
                return false;
            }
        }

        /// <summary>
        /// This function is called when the script is loaded.
        /// </summary>
        protected override void Awake()
        {
            base.Awake();

            // Assigned with '=' rather than '+=', so this replaces any other click handler already
            // set on the reset button's listener.
            UGUIEventListener.Get(resetButton).onPointerClick = HandleResetButtonClickEvent;

            // This static subscription is made in Awake and is not undone in OnDisable, so
            // progress also refreshes while the panel is disabled and Record is null.
            GetPlayerInventoryRequest.OnInventoryItemsRecieved += HandleInventoryRecieved;
        }

        /// <summary>
        /// This function is called when the object becomes enabled and active.
        /// </summary>
        protected override void OnEnable()
        {
            base.OnEnable();

            // Add event listeners
            EventSystem.Instance.AddListener<MetaDataReceivedEvent>(HandleMetaDefinitionsReceivedEvent);
            EventSystem.Instance.AddListener<InventoryReceivedEvent>(HandleInventoryReceivedEvent);
            EventSystem.Instance.AddListener<PlayerDataAttachmentReceivedEvent>(HandlePlayerDataAttachmentReceivedEvent);
            EventSystem.Instance.AddListener<EpisodeResetEvent>(HandleEpisodeResetEvent);
        }

        /// <summary>
        /// This function is called when the behaviour becomes disabled.
        /// </summary>
        private void OnDisable()
        {
            // Clearing Record on disable means a re-enabled panel shows nothing episode-specific
            // until SetEpisode is called again.
            Record = null;

            // Remove event listeners
            EventSystem.Instance.RemoveListener<MetaDataReceivedEvent>(HandleMetaDefinitionsReceivedEvent);
            EventSystem.Instance.RemoveListener<InventoryReceivedEvent>(HandleInventoryReceivedEvent);
            EventSystem.Instance.RemoveListener<PlayerDataAttachmentReceivedEvent>(HandlePlayerDataAttachmentReceivedEvent);
            EventSystem.Instance.RemoveListener<EpisodeResetEvent>(HandleEpisodeResetEvent);
        }

        /// <summary>
        /// Disables the interactability of the menu.
        /// </summary>
        public virtual void SetInteractable(bool interactable)
        {
            // Unity's overloaded bool test on the component; the lookup is retried on each call
            // until a CanvasGroup exists.
            if (!cachedCanvasGroup)
            {
                cachedCanvasGroup = GetComponent<CanvasGroup>();
            }

            if (cachedCanvasGroup)
            {
                cachedCanvasGroup.interactable = interactable;
            }

            // The canvas group alone does not block UGUIEventListener clicks, so each listener,
            // including inactive ones, is toggled as well.
            foreach (UGUIEventListener listener in GetComponentsInChildren<UGUIEventListener>(true))
            {
                listener.Interactable = interactable;
            }
        }

        /// <summary>
        /// Use this method to set an episode and update the UI.
        /// </summary>
        public void SetEpisode(EpisodeMetadata episodeInformation)
        {
            // Record is set before the tween-out, so event handlers firing mid-transition already
            // update for the new episode while it is still visible.
            Record = episodeInformation;

            // Input stays blocked from the start of the tween-out until the tween-in finishes, so
            // the reset button cannot open a dialog for a half-swapped episode.
            SetInteractable(false);

            this.TweenOut(() => 
            {
                UpdateStoryInfo();

                this.TweenIn(() => SetInteractable(true));
            });
        }

        /// <summary>
        /// Use this method to set a description and update the UI.
        /// </summary>
        public void SetDescription(string description)
        {
            // With Record null, UpdateStoryInfo hides costs and progress, and the given text then
            // overwrites the description.
            Record = null;
            SetInteractable(false);

            this.TweenOut(() => 
            {
                UpdateStoryInfo();

                // The localized text is applied after UpdateStoryInfo; UpdateDescription leaves
                // the text alone when Record is null, so this order is not required.
                descriptionText.text = description.GetLocalized();

                this.TweenIn(() => SetInteractable(true));
            });
        }

        /// <summary>
        /// Use this method to update current episode.
        /// </summary>
        private void UpdateStoryInfo()
        {
            UpdateDescription();
            UpdateCosts();
            UpdateProgress();
            // Order matters: UpdateSlider runs after UpdateProgress and overrides its slider
            // visibility. With Record null, the slider ends up hidden.
            UpdateSlider();
        }

        /// <summary>
        /// Use this method to update the descritption text.
        /// </summary>
        void UpdateDescription()
        {
            if (Record != null)
            {
                descriptionText.text = Record.Available ? Record.Description : Record.DescriptionIfUnavailable;
            }
        }

        /// <summary>
        /// Use this method to update the costs text.
        /// </summary>
        void UpdateCosts()
        {
            if (Record != null)
            {
                costsText.text = Record.Cost.ToCredits();
                // The cost shows only while the season is unlocked but the episode is not, and the
                // episode is both available and playable.
                costsContainer.SetActive(Record.ParentStory.IsStoryUnlocked && !Record.IsEpisodeUnlocked && Record.Available && Record.IsEpisodePlayable);
            }
            else
            {
                costsContainer.SetActive(false);
            }
        }

        /// <summary>
        /// Use this method to update the progress bar.
        /// </summary>
        void UpdateProgress()
        {
            if (Record != null)
            {
                StoryRecord result = Record.PlayerEpisodeRecord;

                // Missing player record counts as 0 progress; the value feeds both the slider and
                // the percentage label.
                float progressRatio = result != null ? result.GetProgress() : 0f;
                progressSlider.value = progressRatio;
                progressText.text = progressRatio.ToStringPercentage();
                // UpdateSlider may later override this visibility when called from
                // UpdateStoryInfo. Event handlers call only UpdateProgress, so this rule applies
                // there.
                progressSlider.gameObject.SetActive(Record.Available && Record.IsEpisodeUnlocked);
            }
            else
            {
                progressSlider.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Use this method to update the slider.
        /// </summary>
        private void UpdateSlider()
        {
            if (Record != null)
            {
                StoryRecord record = Record.PlayerEpisodeRecord;

                // A finished episode hides its slider, even when the episode is unlocked.
                bool disableSlider = record != null && record.IsFinished;
                progressSlider.gameObject.SetActive(!disableSlider && Record.Available && Record.IsEpisodeUnlocked);
            }
            else
            {
                progressSlider.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Gets a value indicating whether the next episode is unlocked.
        /// </summary>
        /// <param name="episode">Episode.</param>
        private bool GetIsNextEpisodeUnlocked(EpisodeMetadata episode)
        {
            var nextEpisode = episode.NextEpisode;
            if (nextEpisode != null)
            {
                // LoadOrCreateRecord may create a record for the next episode as a side effect of
                // this query.
                IStoryRecord record = LocalPlayer.Instance.Record.Stories.LoadOrCreateRecord(nextEpisode);
                return record.IsUnlocked;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
		/// Tries to get the episode following the given one.
		/// </summary>
		/// <param name="currentStoryController">Episode.</param>
		private bool TryGetNextEpisode(StoryTime.StoryStateMachine.IStoryController currentStoryController, out StoryTime.StoryStateMachine.IStoryController nextEpisode)
        {
            nextEpisode = null;

            StoryTime.StoryStateMachine.ISeason season;
            if (StoryTime.StoryStateMachine.StoryDatabase.TryGetSeason(currentStoryController, out season))
            {
                nextEpisode = season.GetNextStory(currentStoryController);
                // Returns false both when the season is not found and when the current story is
                // the last in it.
                return nextEpisode != null;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// HandleResetButtonClickEvent
        /// </summary>
        private void HandleResetButtonClickEvent(GameObject button)
        {
            // Record may be null here when only a description is shown.
            StoryResetDialog.Instance.Show(Record);
        }

        private void HandleInventoryRecieved()
        {
            UpdateProgress();
        }

        private void HandleMetaDefinitionsReceivedEvent(MetaDataReceivedEvent @event)
        {
            Debug.Log("Handle Meta Definitions recieved");
            UpdateCosts();
            UpdateDescription();
            UpdateProgress();
        }

        private void HandleInventoryReceivedEvent(InventoryReceivedEvent @event)
        {
            UpdateCosts();
        }

        private void HandlePlayerDataAttachmentReceivedEvent(PlayerDataAttachmentReceivedEvent @event)
        {
            UpdateProgress();
        }

        private void HandleEpisodeResetEvent(EpisodeResetEvent @event)
        {
            // Reference comparison, so only a reset of this exact metadata instance refreshes
            // progress.
            if (@event.Episode == Record)
            {
                UpdateProgress();
            }
        }
    }
}
