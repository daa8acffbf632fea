/*
 * A component that sits on a story controller and is marked to disallow multiple copies. It stores
 * the episode metadata key, the economy inventory item key and the loading screen background, and
 * exposes each through a read-write property.
 */
using GarneNia.Player;
using elbeRo.AssetVerifier.Attributes;
using elbeRo.Attributes;
using StoryTime.StoryStateMachine;
using UnityEngine;

namespace GarneNia.StorySystem
{
    [AddComponentMenu("Raltarix/Story Extension")]
    [elbeRo.Attributes.DisallowMultipleComponent(typeof(RaltarixStoryExtension))]
    public class RaltarixStoryExtension : 
        AbstractStoryControllerBehaviour
    {
        [SerializeField]
        [Tooltip("The key correponding to the episode metadata for this episode.")]
        private string key;

        /// <summary>
        /// Kept separate from key: key names the episode metadata entry, while this names the
        /// economy inventory item.
        /// </summary>
        [SerializeField]
        [Tooltip("The key correponding to the economy inventory item for this episode.")]
        private string itemKey;

        /// <summary>
        /// Marked for the asset verifier as required, since the loading screen displays this image.
        /// </summary>
        [SerializeField]
        [VerifyNotNull]
        [Tooltip("The image that will be displayed on the loading screen.")]
        private Texture2D loadingScreenBackground;

        #region Properties

        public string Key
        {
            get { return key; }
            set { key = value; }
        }

        public string ItemKey
        {
            get { return itemKey; }
            set { itemKey = value; }
        }

        public Texture2D LoadingScreenBackground
        {
            get { return loadingScreenBackground; }
            set { loadingScreenBackground = value; }
        }

        #endregion Properties
    }
}
