namespace GarneNia.UI.Menus
{
    using GarneNia.Platform.Data;
    using elbeRo.AssetVerifier.Attributes;
    using elbeRo.General;
    using UnityEngine;

    /// <summary>Base for content that displays a season.</summary>
    public abstract class AbstractSeasonContent : CachedMonoBehaviour
    {
        /// <summary>Gets the current season.</summary>
        public StoryMetadata CurrentSeason { get; private set; }

        /// <summary>Sets the season and updates the content.</summary>
        /// <param name="seasonInformation">The season information.</param>
        public virtual void SetSeason(StoryMetadata seasonInformation)
        {
            // Subclasses override this to refresh their content and must call the base first so
            // CurrentSeason is set.
            this.CurrentSeason = seasonInformation;
        }
    }
}
