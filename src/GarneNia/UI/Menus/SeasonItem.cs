namespace GarneNia.UI.Menus
{
    using elbeRo.AssetVerifier.Attributes;
    using elbeRo.Extensions;
    using elbeRo.General;
    using GarneNia.Platform.Data;
    using UnityEngine;
    using UnityEngine.UI;

    /// <summary>Displays a season item for <see cref="SeasonList"/>.</summary>
    [AddComponentMenu("Raltarix/UI/Menus/Menus: Season Item")]
    public class SeasonItem : CachedMonoBehaviour
    {
        /// <summary>The season name text.</summary>
        [SerializeField]
        [VerifyNotNull]
        private Text seasonNameText;

        /// <summary>Gets the season.</summary>
        public StoryMetadata Season { get; private set; }

        /// <summary>Gets the season name text.</summary>
        public Text SeasonNameText
        {
            get
            {
                return this.seasonNameText;
            }
        }

        /// <summary>Sets the season.</summary>
        /// <param name="season">The season.</param>
        public void SetSeason(StoryMetadata season)
        {
            this.Season = season;
            // The display name is treated as a localization key.
            this.seasonNameText.text = this.Season.DisplayName.GetLocalized();
        }

        /// <summary>
        /// Clearing the season on return to the pool keeps a reused item from holding a stale
        /// reference.
        /// </summary>
        private void OnReturnedToPool()
        {
            this.Season = null;
        }
    }
}
