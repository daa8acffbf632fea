namespace GarneNia.UI.Menus
{
    using GarneNia.Platform.Data;
    using elbeRo.AssetVerifier.Attributes;
    using elbeRo.General;
    using elbeRo.UI.UGUI.Components;
    using UnityEngine;
    using UnityEngine.UI;

    /// <summary>Displays a list of coming soon episodes.</summary>
    [AddComponentMenu("Raltarix/UI/Menus/Menus: Coming Soon")]
    public sealed class ComingSoonList : AbstractSeasonContent
    {
        /// <summary>The preview.</summary>
        [SerializeField]
        [VerifyNotNull]
        private RawImage preview;
        /// <summary>Displays the episode information: description.</summary>
        [SerializeField]
        [VerifyNotNull]
        private StoryHubEpisodeInfo episodeInfo;

        /// <summary>Sets the season.</summary>
        /// <param name="seasonInformation">The season information.</param>
        public override void SetSeason(StoryMetadata seasonInformation)
        {
            base.SetSeason(seasonInformation);
            
            // Only the season description is shown; the preview field is not set here.
            this.episodeInfo.SetDescription(seasonInformation.Description);
        }
    }
}
