/*
 * Describes one story episode loaded from custom data through typed attributes, and answers
 * gameplay questions about it. Ordering uses EpisodeNumber as a zero-based index into the parent
 * story's EpisodeMetadata list, so ParentStory must be set before PreviousEpisode, NextEpisode or
 * IsEpisodePlayable are read. Whether an episode can be played depends on the local player's story
 * record for the previous episode. Whether it is unlocked depends on the player's inventory,
 * looked up by ItemKey. The thumbnail is loaded on request from an asset bundle.
 */
using System;
using ChilliConnect;
using GarneNia.Player;
using GarneNia.StorySystem;
using elbeRo;
using SdkCore;
using AssetSystem;
using AssetSystem.Assets;
using System.Runtime.Serialization;
using System.Linq;

namespace GarneNia.Platform.Data
{
	[Serializable]
	public class EpisodeMetadata : EconomyMetadata
	{
		public const string TypeTag = "episode";

		public const string AvailableFromVersionDBKey = "AvailableFromVersion";

		public const string DescriptionDBKey = "Description";

		public const string DescriptionIfUnavailableDBKey = "DescriptionIfUnavailable";

		public const string EpisodeNumberDBKey = "EpisodeNumber";

		public const string ImageThumbnailNameDBKey = "ImageThumbnailName";

		public const string ResetCostDBKey = "ResetCost";

		public const string RewardGemsDBKey = "RewardGems";

		public const string TitleDBKey = "Title";

		/// <summary>
		/// Not serialized, so it is null after deserialization until something assigns it again.
		/// </summary>
		[NonSerialized]
		private StoryMetadata parentStory;

		private StringAttribute availableFromVersionAttribute = new StringAttribute (EpisodeMetadata.AvailableFromVersionDBKey, DataRequirement.kNotRequired);
		private StringAttribute descriptionAttribute =
			new StringAttribute (EpisodeMetadata.DescriptionDBKey, DataRequirement.kRequired);

		private StringAttribute descriptionIfUnavailableAttribute = new StringAttribute (EpisodeMetadata.DescriptionIfUnavailableDBKey, DataRequirement.kNotRequired);
		private IntAttribute episodeNumberAttribute = new IntAttribute (EpisodeMetadata.EpisodeNumberDBKey, DataRequirement.kRequired);
		private StringAttribute imageThumbnailNameAttribute = new StringAttribute (EpisodeMetadata.ImageThumbnailNameDBKey, DataRequirement.kRequired);
		/// <summary>
		/// Defaults to 1 when the entry is absent.
		/// </summary>
		private IntAttribute resetCostAttribute = new IntAttribute (EpisodeMetadata.ResetCostDBKey, DataRequirement.kNotRequired, 1);
		private IntAttribute rewardGemsAttribute = new IntAttribute (EpisodeMetadata.RewardGemsDBKey, DataRequirement.kRequired);
		private StringAttribute titleAttribute = new StringAttribute (EpisodeMetadata.TitleDBKey, DataRequirement.kRequired);

		/// <summary>
		/// Excluded from serialization. OnDeserialized creates a fresh instance because field
		/// initializers do not run when a formatter rebuilds the object.
		/// </summary>
		[NonSerialized]
		private Texture2D imageThumbnail = new Texture2D();

		public EpisodeMetadata() : base()
		{
			this.AddAttribute (availableFromVersionAttribute);
			this.AddAttribute (descriptionAttribute);
			this.AddAttribute (descriptionIfUnavailableAttribute);
			this.AddAttribute (episodeNumberAttribute);
			this.AddAttribute (imageThumbnailNameAttribute);
			this.AddAttribute (resetCostAttribute);
			this.AddAttribute (titleAttribute);
			// Attributes load in this order and stop at the first failure, so a bad entry earlier
			// in the list leaves later ones at their defaults.
			this.AddAttribute (rewardGemsAttribute);
		}

		#region implementation
		protected override string TypeTagEnforcer 
		{
			get
			{
				return EpisodeMetadata.TypeTag;
			}
		}

		public string AvailableFromVersion
		{
			get
			{
				return this.availableFromVersionAttribute.Value;
			}
		}

		public string Description
		{
			get
			{
				return this.descriptionAttribute.Value;
			}
		}

		public string DescriptionIfUnavailable
		{
			get
			{
				return this.descriptionIfUnavailableAttribute.Value;
			}
		}

		public int EpisodeNumber
		{
			get
			{
				return this.episodeNumberAttribute.Value;
			}
		}

		public string ImageThumbnailName
		{
			get
			{
				return this.imageThumbnailNameAttribute.Value;
			}
		}

		public int ResetCost
		{
			get
			{
				return this.resetCostAttribute.Value;
			}
		}

		public int RewardGems
		{
			get
			{
				return this.rewardGemsAttribute.Value;
			}
		}

		public string Title
		{
			get
			{
				return this.titleAttribute.Value;
			}
		}
		#endregion

		public bool IsFirstEpisodeInStory
		{
			get
			{
				return this.EpisodeNumber == 0;
			}
		}

		/// <summary>
		/// An empty AvailableFromVersion means always available. Otherwise both strings are parsed
		/// as System.Version, so "2.1.0" against app version "2.0.5" gives false. A malformed
		/// string makes the constructor throw.
		/// </summary>
		public bool Available
		{
			get
			{
				if (string.IsNullOrEmpty (this.AvailableFromVersion))
				{
					return true;
				}

				Version availableFromVersion = new Version (this.AvailableFromVersion);
				Version applicationVersion = new Version (UnityEngine.Application.version);

				return applicationVersion >= availableFromVersion;
			}
		}

		/// <summary>
		/// True when there is no previous episode at all; otherwise the previous episode must have
		/// a player record that is finished.
		/// </summary>
		public bool IsEpisodePlayable
		{
			get
			{
				EpisodeMetadata previousEpisode = this.PreviousEpisode;

				if (previousEpisode == null)
				{
					return true;
				}

				StoryRecord previousEpisodeRecord = previousEpisode.PlayerEpisodeRecord;
				return previousEpisodeRecord != null && previousEpisodeRecord.IsFinished;
			}
		}

		public bool IsEpisodeUnlocked
		{
			get
			{
				// Looks up the player's inventory item by ItemKey rather than Key.
				return EconomySettings.Instance.GetPlayerInventoryItem<EpisodePlayerInventoryItem> (this.ItemKey) != null;
			}
		}

		public Texture2D ImageThumbnail
		{
			get
			{
				return imageThumbnail;
			}
		}

		public StoryMetadata ParentStory
		{
			get
			{
				return this.parentStory;
			}
			set
			{
				this.parentStory = value;
			}
		}

		public StoryRecord PlayerEpisodeRecord
		{
			get
			{
				// Compares this object's Key with the RaltarixStoryExtension key of each recorded
				// story's controller.
				return LocalPlayer.Instance.Record.Stories.FindFirst (x => x.StoryController.GetBehaviour<RaltarixStoryExtension>().Key == this.Key);
			}
		}

		public EpisodeMetadata PreviousEpisode
		{
			get
			{
				// Episode 3 reads index 2. The first episode of a story steps back to the last
				// episode of the previous story, or null when there is no previous story or it has
				// no episodes.
				if (this.IsFirstEpisodeInStory)
				{
					var previousStory = this.ParentStory.PreviousStory;
					return previousStory != null ? previousStory.EpisodeMetadata.LastOrDefault () : null;
				}

				return this.ParentStory.EpisodeMetadata[this.EpisodeNumber - 1];
			}
		}

		public EpisodeMetadata NextEpisode
		{
			get {
				// With 5 episodes, numbers 0 to 3 step within the story, and number 4 moves to the
				// next story's first episode, or null.
				if (this.EpisodeNumber < this.ParentStory.EpisodeMetadata.Count - 1) {
					return this.ParentStory.EpisodeMetadata [this.EpisodeNumber + 1];
				}

				var nextStory = this.ParentStory.NextStory;
				return nextStory != null ? nextStory.EpisodeMetadata.FirstOrDefault () : null;
			}
		}

		/// <summary>
		/// Does nothing when ImageThumbnailName is empty. Otherwise it points the thumbnail at that
		/// asset in the "thumbnails" bundle and starts the load through AssetManager.
		/// </summary>
		public void LoadThumbnailAsync()
		{
			if (!string.IsNullOrEmpty (this.ImageThumbnailName)) 
			{
				this.ImageThumbnail.AssetType = AssetType.AssetBundle;
				this.ImageThumbnail.AssetBundleData = new AssetBundleData {
					assetBundleName = "thumbnails",
					assetName = this.ImageThumbnailName
				};

				AssetManager.Instance.LoadAssetAsync (this.ImageThumbnail, null);
			}
		}

		#region callbacks

		[OnDeserialized]
		void OnDeserialized(StreamingContext streamingContext)
		{
			imageThumbnail = new Texture2D ();
		}

		#endregion callbacks
	}
}
