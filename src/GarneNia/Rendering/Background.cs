using elbeRo.AssetVerifier.Attributes;
using elbeRo.Extensions;
using elbeRo.General;
using elbeRo.Pooling;
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A class that describes the background image.
/// </summary>
namespace GarneNia.Rendering {
    /// <summary>
    /// Owns the child instances it spawns and hands them back to the pool when it is destroyed or
    /// pooled itself.
    /// </summary>
    [AddComponentMenu("Raltarix/Rendering/Rendering: Background")]
    public class Background : CachedMonoBehaviour {
        /// <summary>
        /// POIs designate where items can be placed in a certain spot based on their unique names.
        /// </summary>
        [SerializeField]
        [HideInInspector]
        [VerifyContiguous]
        private List<BackgroundPOI> pois = new List<BackgroundPOI>();
        
        /// <summary>
        /// Object instance references so that we can despawn them once this is despawned. This is for encapsulation.
        /// </summary>
        private List<GameObject> instancedChildObjects = new List<GameObject>();
        
        /// <summary>
        /// Whenever this object despawns, it despawns all instanced children.
        /// </summary>
        private void OnDestroy() {
            // Objects are returned to the pool rather than destroyed, so they can be reused after
            // the background goes away.
            for (int i = 0; i < instancedChildObjects.Count; i++) {
                GameObject o = instancedChildObjects[i];
                GameObjectPool.ReturnToPool(o);
            }
        }

        /// <summary>
        /// Returns a POI by its unique name.
        /// </summary>
        /// <param name="uniqueName">The unique name of the POI.</param>
        /// <param name="poi">A reference to the POI.</param>
        /// <returns>True if the POI is found, false if not.</returns>
        public bool TryGetPOI(string uniqueName, out BackgroundPOI poi) {
            poi = null;
            for (int i = 0; i < pois.Count; i++) {
                // Names are compared by ordinal equality and the first match wins, so a duplicate
                // name hides later POIs; a POI with a null name throws here.
                if (pois[i].UniqueName.Equals(uniqueName)) {
                    poi = pois[i];
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Returns a selection of POIs by predicate.
        /// </summary>
        /// <param name="result">The resulting list containing all POIs found that match the predicate.</param>
        /// <param name="predicate">The predicate that checks if the POI can be added.</param>
        public void FindAllPOIs(IList<BackgroundPOI> result, Predicate<BackgroundPOI> predicate) {
            // Matches are appended; the caller's list is never cleared, so earlier contents stay.
            for (int i = 0; i < pois.Count; i++) {
                if (predicate.Invoke(pois[i])) {
                    result.Add(pois[i]);
                }
            }
        }

        /// <summary>
        /// Instantiates a prefab that will track this background POI.
        /// </summary>
        /// <param name="prefab">The prefab to instantiate.</param>
        /// <param name="poiName">The unique name of the POI.</param>
        /// <returns>The instance of the game object.</returns>
        public GameObject Instantiate(GameObject prefab, string poiName) {
            // Returns null when no POI has the name, so callers must check before using the
            // result.
            BackgroundPOI poi;
            if (TryGetPOI(poiName, out poi)) {
                Vector3 worldPos = poi.WorldPosition;
                // The instance is parented to this transform at the POI's current world position;
                // it does not follow later POI moves on its own.
                GameObject instance = GameObjectPool.Instantiate(prefab, transform, worldPos, null, null, null);
                instancedChildObjects.Add(instance);
                return instance;
            }
            return null;
        }
        
        /// <summary>
        /// When this object is returned to its pool.
        /// </summary>
        private void OnReturnedToPool() {
            ReturnAllChildInstancesToPool();
        }

        /// <summary>
        /// Returns all children instances to the pool.
        /// </summary>
        private void ReturnAllChildInstancesToPool() {
            for (int i = 0; i < instancedChildObjects.Count; i++) {
                GameObject o = instancedChildObjects[i];
                GameObjectPool.ReturnToPool(o);
            }
            instancedChildObjects.Clear();
        }
    }
}
