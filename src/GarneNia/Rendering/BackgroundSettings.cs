using elbeRo.Database;
using UnityEngine;

namespace GarneNia.Rendering {
    /// <summary>
    /// Settings that describe how the background appears.
    /// </summary>
    public sealed class BackgroundSettings : IdAsset {
        /// <summary>
        /// The model that the background will use.
        /// </summary>
        [SerializeField]
        private GameObject model;
        
        /// <summary>
        /// The instantiated object will be set to this.
        /// </summary>
        public GameObject Model {
            // May be null, in which case setting this background only clears the current one.
            get { return model; }
        }
    }
}
