/*
 * A season component for seasons marked coming soon. It adds a required preview image and a
 * localized description to the base season and exposes both through read-only properties.
 */
using elbeRo.AssetVerifier.Attributes;
using elbeRo.Attributes;
using StoryTime.StoryStateMachine;
using UnityEngine;

namespace GarneNia.StorySystem
{
    /// <summary>
    ///  A component that defines a season in-game that is Coming Soon.
    /// </summary>
    [AddComponentMenu("Raltarix/Raltarix: Coming Soon Season")]
    public sealed class ComingSoonSeason : Season
    {
        [SerializeField]
        [VerifyNotNull]
        [Preview(typeof(Texture2D))]
        private Texture2D image;

        [SerializeField]
        [LocalizedString]
        private string description;
        
        public Texture2D Image { get { return this.image; } }

        public string Description { get { return this.description; } }
    }
}
