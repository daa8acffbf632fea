/*
 * Sends a named tracking event to TrackingManager with key/value string pairs edited in the
 * inspector, converting the pair array into a dictionary first.
 */
using System.Collections.Generic;
using StoryTime.StoryStateMachine.Actions;
using UnityEngine;
using GarneNia.Platform.Tracking;

namespace GarneNia.StorySystem.Actions.Platform
{
    [AddComponentMenu("Raltarix/Platform/Platform: Track Event")]
    public sealed class TrackEvent : AbstractAction
    {
        [SerializeField]
        private string type;
        [SerializeField]
        private float progress;
        [SerializeField]
        private Parameter[] parameters;
        
        /// <summary>
        /// Serializable so Unity can show and store the pair array in the inspector.
        /// </summary>
        [System.Serializable]
        private class Parameter
        {
            [SerializeField]
            public string key;
            [SerializeField]
            public string value;
        }

        public override void OnStateEnter()
        {
            base.OnStateEnter();

            Dictionary<string, string> paramMap = new Dictionary<string, string>();
            for(int i = 0; i < parameters.Length; i++)
            {
                // Indexer assignment lets a repeated key overwrite the earlier pair, so with keys
                // a, b, a the map holds two entries and a takes the last value.
                paramMap[parameters[i].key] = parameters[i].value;
            }

            TrackingManager.AddChilliConnectEvent(type, paramMap);
        }
    }
}
