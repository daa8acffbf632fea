namespace GarneNia.UI.Menus
{
    using GarneNia.Platform.BaaS.Requests.Events;
    using GarneNia.Platform.Data;
    using GarneNia.Player;
    using GarneNia.StorySystem;
    using elbeRo.AssetVerifier.Attributes;
    using elbeRo.EventSystems;
    using elbeRo.Extensions;
    using elbeRo.General;
    using elbeRo.Pooling;
    using elbeRo.UI.UGUI;
    using elbeRo.UI.UGUI.Components;
    using System.Collections.Generic;
    using System.Linq;
    using UnityEngine;
    using UnityEngine.UI;

    /// <summary>Displays a list of episodes.</summary>
    [AddComponentMenu("Raltarix/UI/Menus/Menus: Episode List")]
    public sealed class EpisodeList : AbstractSeasonContent
    {
        /// <summary>Story item prefab</summary>
        [SerializeField]
        [VerifyNotNull]
        [HeaderAttribute("Story List")]
        private GameObject storyItemPrefab;
        /// <summary>The content parent.</summary>
        [SerializeField]
        [VerifyNotNull]
        private LayoutGroup contentParent;
        /// <summary>The story scroll list.</summary>
        [SerializeField]
        [VerifyNotNull]
        private ScrollRect storyScrollList;
        /// <summary>The previous story button.</summary>
        [SerializeField]
        [VerifyNotNull]
        private GameObject previousStoryButton;
        /// <summary>The next story button.</summary>
        [SerializeField]
        [VerifyNotNull]
        private GameObject nextStoryButton;
        /// <summary>Displays the episode information: title or rating.</summary>
        [SerializeField]
        [VerifyNotNull]
        private StoryHubEpisodeInfo episodeInfo;
        
        #region AbstractMonoBehaviour

        /// <summary>
        /// See <see cref="elbeRo.General.AbstractMonoBehaviour.Awake" />
        /// </summary>
        /// <seealso cref="elbeRo.General.AbstractMonoBehaviour" />
        protected override void Awake()
        {
            base.Awake();

            this.previousStoryButton.Get().onPointerClick += this.HandlePreviousStoryButtonClickEvent;
            this.nextStoryButton.Get().onPointerClick += this.HandleNextStoryButtonClickEvent;

            this.storyScrollList.onValueChanged.AddListener(this.HandleScrollValueChanged);

            // The prefabs are disabled but to be certain disable them in the script, as well.
            this.storyItemPrefab.SetActive(false);
        }

        /// <summary>
        /// See <see cref="elbeRo.General.AbstractMonoBehaviour.OnEnable" />
        /// </summary>
        /// <seealso cref="elbeRo.General.AbstractMonoBehaviour" />
        protected override void OnEnable()
        {
            base.OnEnable();

            // The prefabs are disabled but to be certain disable them in the script, as well.
            this.storyItemPrefab.SetActive(false);

            EventSystem.Instance.AddListener<EpisodeResetEvent>(this.HandleEpisodeResetEvent);
            EventSystem.Instance.AddListener<PlayerDataAttachmentReceivedEvent>(
                this.HandlePlayerDataAttachmentReceivedEvent);
        }

        /// <summary>
        /// See <see cref="elbeRo.General.AbstractMonoBehaviour.OnDisable" />
        /// </summary>
        /// <seealso cref="elbeRo.General.AbstractMonoBehaviour" />
        private void OnDisable()
        {
            EventSystem.Instance.RemoveListener<EpisodeResetEvent>(this.HandleEpisodeResetEvent);
            EventSystem.Instance.RemoveListener<PlayerDataAttachmentReceivedEvent>(
                this.HandlePlayerDataAttachmentReceivedEvent);
        }

        #endregion

        #region AbstractSeasonContent

        /// <summary>
        /// See <see cref="AbstractSeasonContent.SetSeason" />
        /// </summary>
        public override void SetSeason(StoryMetadata seasonInformation)
        {
            base.SetSeason(seasonInformation);
            this.UpdateEpisodeList();
        }

        #endregion

        #region Private Methods

        /// <summary>Sets the current story.</summary>
        private void SetCurrentStory()
        {
            // Find the playable episodes of the current season.
            IPlayerRecord playerRecord = LocalPlayer.Instance.Record;
            // Filters to this season's playable episodes; the controller fetched inside the filter
            // is not used by the predicate.
            List<StoryRecord> playableUnlockedEpisodes = playerRecord.Stories.FindAll(
                (episode) =>
                {
                    RaltarixStoryExtension controller = episode.StoryController.GetBehaviour<RaltarixStoryExtension>();
                    return episode.EpisodeMetadata.ParentStory == this.CurrentSeason
                           && episode.EpisodeMetadata.IsEpisodePlayable;
                });

            // Stops inertia first so the position set below is not overwritten by ongoing
            // movement.
            this.storyScrollList.StopMovement();

            List<RectTransform> childs = new List<RectTransform>();

            // Get the currently closest scroll view child element and its associated story record
            RectTransform closestChild = this.GetClosestScrollViewChildTransform(childs);

            StoryRecord lastUnlockedActiveStory = playableUnlockedEpisodes.LastOrDefault();

            int activeStoryIndex = 0;
            // Falls back to the first episode of the season when nothing is playable, so an empty
            // EpisodeMetadata list throws here.
            EpisodeMetadata storyMetaData = this.CurrentSeason.EpisodeMetadata[0];

            // check if we have any unlocked stories
            if (lastUnlockedActiveStory != null)
            {
                // Lastly, scroll to the last unlocked episode position
                var latestStoryMetadataKey = lastUnlockedActiveStory.StoryController.GetBehaviour<RaltarixStoryExtension>().Key;
                activeStoryIndex = childs.FindIndex(
                    (t) => t.GetComponent<StoryItem>().Episode.Key == latestStoryMetadataKey);

                // FindIndex returns -1 when no item matches; clamping turns that into 0.
                activeStoryIndex = Mathf.Clamp(activeStoryIndex, 0, childs.Count - 1);

                storyMetaData = this.CurrentSeason.EpisodeMetadata.FindFirstOrDefault(
                                   x => x.Key == latestStoryMetadataKey) ?? storyMetaData;
            }

            // Maps the index to a 0..1 scroll position, e.g. index 2 of 5 items gives 2/4 = 0.5; a
            // single item gives 0.
            float unitPosition = childs.Count > 1 ? (float)activeStoryIndex / (childs.Count - 1) : 0;

            // Scroll to the active episode
            this.storyScrollList.horizontalNormalizedPosition = unitPosition;

            this.SelectEpisode(storyMetaData);
        }
        
        /// <summary>Updates the list of stories.</summary>
        private void UpdateEpisodeList()
        {
            // Items are returned to the pool before rebuilding, so the list always shows exactly
            // the current season.
            this.ClearStoryList();

            // Update and fill the story list
            StoryMetadata seasonMetaData = this.CurrentSeason;
            foreach (EpisodeMetadata storyInformation in seasonMetaData.EpisodeMetadata)
            {
                this.AddStory(storyInformation);
            }

            // The layout is forced now so child positions are valid when SetCurrentStory measures
            // them in the same frame.
            LayoutRebuilder.ForceRebuildLayoutImmediate(this.storyScrollList.content);

            // Set the current episode title and sets the highlighted episode indicator only when the contents have 
            // been updated. Otherwise these values recalculate on old content.
            this.SetCurrentStory();
        }

        /// <summary>Adds the episode.</summary>
        /// <param name="episodeInformation">The episode information.</param>
        private StoryItem AddStory(EpisodeMetadata episodeInformation)
        {
            GameObject storyItem = GameObjectPool.Instantiate(
                                       this.storyItemPrefab,
                                       this.contentParent.transform);

            // The prefab is kept inactive, so each pooled copy must be activated explicitly.
            storyItem.SetActive(true);

            StoryItem story = storyItem.GetComponent<StoryItem>();
            story.SetStory(episodeInformation);

            return story;
        }

        /// <summary>Clears the list of stories.</summary>
        private void ClearStoryList()
        {
            this.contentParent.ClearItems<StoryItem>(false);
        }

        /// <summary>Updates the selection buttons.</summary>
        private void UpdateSelectionButtons()
        {
            using (CachedList<RectTransform> childs = CachedList<RectTransform>.Get())
            {
                RectTransform closestChild = this.GetClosestScrollViewChildTransform(childs);
                int closestChildIndex = childs.IndexOf(closestChild);

                // Hides next on the last item and previous on the first; with no children the
                // index is -1, which hides previous.
                this.nextStoryButton.SetActive(closestChildIndex < childs.Count - 1);
                this.previousStoryButton.SetActive(closestChildIndex > 0);
            }
        }
        
        /// <summary>Handles the previous story button click event.</summary>
        /// <param name="button">The button.</param>
        private void HandlePreviousStoryButtonClickEvent(GameObject button)
        {
            this.storyScrollList.StopMovement();

            using (CachedList<RectTransform> childs = CachedList<RectTransform>.Get())
            {
                RectTransform closestChild = this.GetClosestScrollViewChildTransform(childs);

                int closestChildIndex = childs.IndexOf(closestChild);

                // Clamped so the previous button never goes below the first item.
                closestChildIndex = Mathf.Max(closestChildIndex - 1, 0);

                this.ScrollToStory(childs, closestChildIndex);
            }
        }

        /// <summary>Handles the next story button click event.</summary>
        /// <param name="button">The button.</param>
        private void HandleNextStoryButtonClickEvent(GameObject button)
        {
            this.storyScrollList.StopMovement();

            using (CachedList<RectTransform> childs = CachedList<RectTransform>.Get())
            {
                RectTransform closestChild = this.GetClosestScrollViewChildTransform(childs);

                int closestChildIndex = childs.IndexOf(closestChild);

                // Clamped so the next button never goes past the last item.
                closestChildIndex = Mathf.Min(closestChildIndex + 1, childs.Count - 1);

                this.ScrollToStory(childs, closestChildIndex);
            }
        }

        /// <summary>Scrolls to story.</summary>
        /// <param name="index">The index.</param>
        public void ScrollToStory(int index)
        {
            using (CachedList<RectTransform> childs = CachedList<RectTransform>.Get())
            {
                // Called only to fill the list of active children; the closest child is not
                // needed.
                this.GetClosestScrollViewChildTransform(childs);
                this.ScrollToStory(childs, index);
            }
        }

        /// <summary>Scrolls to story.</summary>
        /// <param name="activeChilds">The child object list.</param>
        /// <param name="index">The index.</param>
        private void ScrollToStory(CachedList<RectTransform> activeChilds, int index)
        {
            ScrollSnapToChildren scrollSnap = this.storyScrollList.GetComponent<ScrollSnapToChildren>();
            if (scrollSnap)
            {
                // Snapping is used when the component exists; otherwise the position is set
                // directly with the same 0..1 mapping as SetCurrentStory.
                scrollSnap.Snap(activeChilds, activeChilds[index]);
            }
            else
            {
                float unitPosition = activeChilds.Count > 1 ? (float)index / (activeChilds.Count - 1) : 0;
                this.storyScrollList.horizontalNormalizedPosition = unitPosition;
            }
        }

        /// <summary>Handles the episode reset event.</summary>
        /// <param name="event">The @event.</param>
        private void HandleEpisodeResetEvent(EpisodeResetEvent @event)
        {
            // A reset or newly received player data can change unlock states, so the whole list is
            // rebuilt.
            this.UpdateEpisodeList();
        }

        private void HandlePlayerDataAttachmentReceivedEvent(PlayerDataAttachmentReceivedEvent @event)
        {
            this.UpdateEpisodeList();
        }

        /// <summary>
        /// Retrieves the closest scroll view child transform.
        /// </summary>
        /// <param name="activeChilds">The child object list.</param>
        /// <returns>The closest child transform.</returns>
        private RectTransform GetClosestScrollViewChildTransform(IList<RectTransform> activeChilds)
        {
            // Fills activeChilds with the active content children, which every index calculation
            // relies on.
            this.contentParent.GetComponent<RectTransform>().GetActivateChilds(activeChilds);
            return this.storyScrollList.GetClosestTransform(activeChilds);
        }

        /// <summary>Handles the scroll value changed event.</summary>
        /// <param name="scrollPosition">The scroll position.</param>
        private void HandleScrollValueChanged(Vector2 scrollPosition)
        {
            // Only update the selected episode when not dragging
            if (this.storyScrollList.velocity.sqrMagnitude <= float.Epsilon)
            {
                using (CachedList<RectTransform> childs = CachedList<RectTransform>.Get())
                {
                    // Get the currently closest scroll view child element and its associated story record
                    RectTransform closestChild = this.GetClosestScrollViewChildTransform(childs);
                    // Nothing is selected when the list has no active children.
                    if (closestChild)
                    {
                        StoryItem storyItem = closestChild.GetComponent<StoryItem>();
                        this.SelectEpisode(storyItem.Episode);
                    }
                }
            }
        }

        /// <summary>Selects a episode and updates the episode info and the selection buttons.</summary>
        /// <param name="episodeInformation">The episode information.</param>
        private void SelectEpisode(EpisodeMetadata episodeInformation)
        {
            // The info panel is reset only when the episode actually changes, so repeated scroll
            // events do not redraw it.
            if (this.episodeInfo.Record != episodeInformation)
            {
                this.episodeInfo.SetEpisode(episodeInformation);
            }

            // Deferred to the end of the frame so the buttons use the final scroll and layout
            // positions.
            elbeRo.General.Coroutine.WaitForEndOfFrame(this.UpdateSelectionButtons);
        }

        #endregion
    }
}
