/*
 * Economy metadata for a story, tagged "story". It holds display and availability attributes and
 * links the story to its episodes. Only the episode keys are serialized; the EpisodeMetadata
 * objects are rebuilt after deserialization and are re-resolved from EconomySettings by
 * RefreshEpisodeReferences, which also sets each episode's ParentStory. Unlock state, availability
 * and neighbouring stories are computed on each access from EconomySettings and the episode list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections.ObjectModel;
using System.Runtime.Serialization;
using SdkCore;
using UnityEngine;

namespace GarneNia.Platform.Data
{
    [System.Serializable]
    public class StoryMetadata : EconomyMetadata
    {
        public const string TypeTag = "story";

        public const string AvailableDBKey = "Available";
        public const string AvailableRegionsDBKey = "AvailableRegions";
        public const string DescriptionDBKey = "Description";
        public const string DisplayNameDBKey = "DisplayName";
        public const string IPDBKey = "IP";
        public const string IsNewDBKey = "IsNew";
        public const string PromotedDBKey = "Promoted";
        public const string PromotedThumbnailNameDBKey = "PromotedThumbnailName";
        public const string ReleaseDateDBKey = "ReleaseData";
        public const string StoryCategoriesDBKey = "StoryCategories";
        public const string StoryNumberDBKey = "StoryNumber";

        /// <summary>
        /// Attributes marked kNotRequired carry defaults: Available defaults to true, and IsNew and
        /// Promoted to false. Region and category lists, description, display name, IP and story
        /// number are marked required.
        /// </summary>
        BoolAttribute availableAttribute = new BoolAttribute(AvailableDBKey, DataRequirement.kNotRequired, true);
        ListAttribute<string, StringConverter> availableRegionsAttribute = new ListAttribute<string, StringConverter>(AvailableRegionsDBKey, DataRequirement.kRequired);
        StringAttribute descriptionAttribute = new StringAttribute(DescriptionDBKey, DataRequirement.kRequired, string.Empty);
        StringAttribute displayNameAttribute = new StringAttribute(DisplayNameDBKey, DataRequirement.kRequired, string.Empty);
        StringAttribute ipAttribute = new StringAttribute(IPDBKey, DataRequirement.kRequired, string.Empty);
        BoolAttribute isNewAttribute = new BoolAttribute(IsNewDBKey, DataRequirement.kNotRequired, false);
        BoolAttribute promotedAttribute = new BoolAttribute(PromotedDBKey, DataRequirement.kNotRequired, false);
        StringAttribute promotedThumbnailNameAttribute = new StringAttribute(PromotedThumbnailNameDBKey, DataRequirement.kNotRequired, string.Empty);
        StringAttribute releaseDateAttribute = new StringAttribute(ReleaseDateDBKey, DataRequirement.kNotRequired, string.Empty);
        ListAttribute<string, StringConverter> storyCategoriesAttribute = new ListAttribute<string, StringConverter>(StoryCategoriesDBKey, DataRequirement.kRequired);
        IntAttribute storyNumberAttribute = new IntAttribute(StoryNumberDBKey, DataRequirement.kRequired, 0);

        /// <summary>
        /// The keys are the serialized form of the episode links. Both AddEpisode and
        /// RefreshEpisodeReferences rely on this list.
        /// </summary>
        List<string> episodeKeysList = new List<string>();

        /// <summary>
        /// The read-only view wraps episodeMetadataListImpl, so additions to the inner list show
        /// through it. It must be rebuilt whenever the inner list is replaced.
        /// </summary>
        [NonSerialized]
        ReadOnlyCollection<EpisodeMetadata> episodeMetadataList;

        [NonSerialized]
        List<EpisodeMetadata> episodeMetadataListImpl = new List<EpisodeMetadata>();

        /// <summary>
        /// Never assigned in this class, so PromotedThumbnail returns whatever is set elsewhere, or
        /// null.
        /// </summary>
        [NonSerialized]
        Texture2D promotedThumbnail;

        public StoryMetadata() : base()
        {
            AddAttribute(availableAttribute);
            AddAttribute(availableRegionsAttribute);
            AddAttribute(descriptionAttribute);
            AddAttribute(ipAttribute);
            AddAttribute(isNewAttribute);
            AddAttribute(displayNameAttribute);
            AddAttribute(promotedAttribute);
            AddAttribute(promotedThumbnailNameAttribute);
            AddAttribute(releaseDateAttribute);
            AddAttribute(storyCategoriesAttribute);
            AddAttribute(storyNumberAttribute);

            // Callers get a read-only wrapper over the private list and cannot add episodes except
            // through AddEpisode.
            episodeMetadataList = new ReadOnlyCollection<EpisodeMetadata>(episodeMetadataListImpl);
        }

        protected override string TypeTagEnforcer { get { return TypeTag; } }

        public bool Available { get { return availableAttribute.Value; } }
        public List<string> AvailableRegions { get { return availableRegionsAttribute.Value; } }
        public string Description { get { return descriptionAttribute.Value; } }
        public string DisplayName { get { return displayNameAttribute.Value; } }
        public string IP { get { return ipAttribute.Value; } }
        public bool IsNew { get { return isNewAttribute.Value; } }
        public bool Promoted { get { return promotedAttribute.Value; } }

        public string PromotedThumbnailName { get { return promotedThumbnailNameAttribute.Value; } }

        /// <summary>
        /// Parses the stored string on every access. When parsing fails, TryParse leaves the out
        /// value as default(DateTime), DateTime.MinValue, and that value is returned.
        /// </summary>
        public DateTime ReleaseDate
        {
            get
            {
                DateTime releaseDate;
                if (!DateTime.TryParse(releaseDateAttribute.Value, out releaseDate))
                {
                }

                return releaseDate;
            }
        }

        public List<string> StoryCategories { get { return storyCategoriesAttribute.Value; } }
        public int StoryNumber { get { return storyNumberAttribute.Value; } }

        protected List<string> EpisodeKeysList { get { return episodeKeysList; } }
        public ReadOnlyCollection<EpisodeMetadata> EpisodeMetadata { get { return episodeMetadataList; } }

        /// <summary>
        /// The NonSerialized list fields come back null after deserialization, so both the list and
        /// its read-only wrapper are recreated here. They stay empty until RefreshEpisodeReferences
        /// runs.
        /// </summary>
        [OnDeserialized]
        protected void OnDeserialized(StreamingContext streamingContext)
        {
            episodeMetadataListImpl = new List<EpisodeMetadata>();
            episodeMetadataList = new ReadOnlyCollection<EpisodeMetadata>(episodeMetadataListImpl);
        }

        /// <summary>
        /// Rebuilds the episode objects from the stored keys. A key with no matching
        /// EpisodeMetadata is skipped rather than failing, so the object list can be shorter than
        /// the key list.
        /// </summary>
        public void RefreshEpisodeReferences()
        {
            episodeMetadataListImpl.Clear();
            foreach (string episodeKey in episodeKeysList)
            {
                EpisodeMetadata foundEpisodeMetadata = EconomySettings.Instance.GetMetadata<EpisodeMetadata>(episodeKey);
                if (foundEpisodeMetadata != null)
                {
                    episodeMetadataListImpl.Add(foundEpisodeMetadata);
                    foundEpisodeMetadata.ParentStory = this;
                }
            }
        }

        public bool IsStoryUnlocked
        {
            get
            {
                // A story counts as unlocked when the player holds a StoryPlayerInventoryItem
                // under this story's ItemKey.
                return EconomySettings.Instance.GetPlayerInventoryItem<StoryPlayerInventoryItem>(ItemKey) != null;
            }
        }

        public bool IsStoryAvailable
        {
            get
            {
                // Returns false when the episode list is empty, for example before
                // RefreshEpisodeReferences has run after deserialization.
                return EpisodeMetadata.Any(x => x.IsEpisodePlayable);
            }
        }

        public StoryMetadata PreviousStory
        {
            get
            {
                // Looks up by number rather than by order: for StoryNumber 3 it searches for the
                // story numbered 2.
                return EconomySettings.Instance.FindMetadata<StoryMetadata>(
                    x => x.StoryNumber == this.StoryNumber - 1);
            }
        }

        public StoryMetadata NextStory
        {
            get
            {
                // Mirrors PreviousStory: story 3 searches for story 4.
                return EconomySettings.Instance.FindMetadata<StoryMetadata>(
                    x => x.StoryNumber == this.StoryNumber + 1);
            }
        }

        public Texture2D PromotedThumbnail { get { return promotedThumbnail; } }

        /// <summary>
        /// Adds the object and its key together, so the link survives serialization and a later
        /// refresh. Null is ignored, and duplicates are not checked.
        /// </summary>
        public void AddEpisode(EpisodeMetadata metadata)
        {
            if (metadata == null)
            {
                return;
            }

            episodeMetadataListImpl.Add(metadata);
            episodeKeysList.Add(metadata.Key);
            metadata.ParentStory = this;
        }
    }
}
