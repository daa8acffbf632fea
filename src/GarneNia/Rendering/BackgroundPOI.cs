using elbeRo.Exceptions;
using System;
using UnityEngine;

namespace GarneNia.Rendering {
    /// <summary>
    /// A point of interest that can be used to spawn additional objects relative to the main background. 
    /// </summary>
    [Serializable]
    public class BackgroundPOI {
        /// <summary>
        /// The unique name of this POI.
        /// </summary>
        [SerializeField]
        private string uniqueName;
        
        /// <summary>
        /// A reference to the parent of this POI.
        /// </summary>
        [SerializeField]
        private Background parent;
        
        /// <summary>
        /// The relative position of this POI to the parent transform.
        /// </summary>
        [SerializeField]
        private Vector3 position = Vector3.zero;
        
        /// <summary>
        /// The unique name of this POI.
        /// </summary>
        public string UniqueName {
            get { return uniqueName; }
        }
        
        /// <summary>
        /// A reference to the parent of this POI.
        /// </summary>
        public Background Parent {
            get { return parent;    }
        }
        
        /// <summary>
        /// The relative position of this POI to the parent's local space.
        /// </summary>
        public Vector3 LocalPosition {
            get { return position;  }
        }
        
        /// <summary>
        /// The position of this POI based on the world space of the parent.
        /// </summary>
        public Vector3 WorldPosition {
            // Reads the parent transform on each call, so the result follows the background's
            // current placement; a missing parent throws.
            get { return parent.transform.TransformPoint(position); }
        }

        /// <summary>
        /// Sets a new position for this POI.
        /// </summary>
        /// <param name="position">The position to set.</param>
        /// <exception cref="EditorOnlyException">This exception occurs when the application is running or we are not in the editor.</exception>
        public void SetLocalPosition(Vector3 position) {
            // Positions are authored data; changing them at runtime or in a player build throws.
            if (Application.isPlaying || !Application.isEditor) {
                throw new EditorOnlyException("Set the position in editor only.");
            }
            this.position = position;
        }
    }
}
