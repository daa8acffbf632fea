using elbeRo.AssetVerifier.Attributes;
using elbeRo.Extensions;
using elbeRo.Singleton;
using UnityEngine;

namespace GarneNia.Rendering {
    /// <summary>
    /// This class manages the background instantiation. This is a singleton. 
    /// </summary>
    [AddComponentMenu("Raltarix/Rendering/Rendering: Background Manager")]
    [ExecuteInEditMode]
    public class BackgroundManager : MonoBehaviourSingleton<BackgroundManager> {
        /// <summary>
        /// The root transform where the instantiated background shall be spawned.
        /// </summary>
        [SerializeField]
        [VerifyNotNull]
        private Transform root;
        
        /// <summary>
        /// The background whose prefab asset will be set and instantiated in the editor. This is for developer convenience.
        /// </summary>
        [SerializeField]
        [HideInInspector]
        private BackgroundSettings editorBackground;
        
        /// <summary>
        /// The instantiated current background.
        /// </summary>
        public static Background Current { get; private set; }
        
        /// <summary>
        /// When this component is enabled.
        /// </summary>
        protected override void OnEnable() {
            base.OnEnable();
            // In edit mode the chosen editor background is spawned so it can be seen in the scene;
            // in play mode the game sets it instead.
            if (!Application.isPlaying) {
                SetBackground(editorBackground);
            }
        }

        /// <summary>
        /// Called in the editor when a script is reloaded.
        /// </summary>
        private void OnDisable() {
            // Clears the editor preview so a script reload or disable does not leave a stale
            // instance behind.
            if (Application.isEditor && !Application.isPlaying) {
                SetBackground(null);
            }
        }

        /// <summary>
        /// Sets a background 
        /// </summary>
        /// <param name="background">The background settings whose model will be instantiated.</param>
        public Background SetBackground(BackgroundSettings background) {
            // A null settings asset means clearing the background without spawning a new one.
            return SetBackgroundInternal(background ? background.Model : null);
        }
        
        private Background SetBackgroundInternal(GameObject backgroundPrefab) {
            // The old background is always removed first, so only one exists under the root at a
            // time.
            if (Current) {
                DestroyBackground(Current);
            }
            
            if (backgroundPrefab) {
                GameObject instance = InstantiateBackground(backgroundPrefab, root);
                // Current becomes null if the prefab lacks a Background component, even though the
                // instance stays in the scene.
                Current = instance.GetComponent<Background>();
            }
            return Current;
        }

        /// <summary>
        /// Instantiates a background.
        /// </summary>
        /// <param name="prefab">The background prefab to spawn.</param>
        /// <param name="parent">The transform to spawn the object under.</param>
        /// <returns>The instance of the background.</returns>
        public static GameObject InstantiateBackground(GameObject prefab, Transform parent) {
            GameObject instance = null;
            // A null prefab yields null rather than throwing.
            if (prefab) {
                instance = GameObject.Instantiate(prefab, parent.position, parent.rotation, parent);
            }
            return instance;
        }

        /// <summary>
        /// Destroys the background image instance.
        /// </summary>
        /// <param name="background">The background to destory.</param>
        public void DestroyBackground(Background background) {
            // Only clears Current when it is the one being destroyed, so destroying another
            // background leaves it intact.
            if (background == Current) {
                Current = null;
            }
            background.gameObject.Destroy();
        }
    }
}
