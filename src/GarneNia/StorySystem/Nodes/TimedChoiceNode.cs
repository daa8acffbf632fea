using UnityEngine;
using elbeRo.Graphs;
using elbeRo.Attributes;
using elbeRo.AssetVerifier.Attributes;
using elbeRo.StateMachine;
using elbeRo.UI.Window;
using StoryTime.StoryStateMachine.Choices;
using GarneNia.UI.Dialogs;

namespace GarneNia.StorySystem.Nodes
{
    /// <summary>
    /// Timed choice nodes ask the user to make a decision and select one of the choices within a given amount of time.  If the
    /// player fails to choose, then a default choice will be made automatically.
    /// </summary>
    [AddComponentMenu("Create/Timed Choice Node")]
    public class TimedChoiceNode : ChoiceNode, ITimedChoiceNode
    {
        [SerializeField]
        private string key;

        /// <summary>
        /// Hidden in the inspector and must point at an entry of this node's own choices list,
        /// since Instantiate looks it up by index.
        /// </summary>
        [SerializeField, VerifyNotNullOrEmpty, HideInInspector]
        private AbstractChoice defaultChoice;

        /// <summary>
        /// Seconds allowed to choose; 5 by default.
        /// </summary>
        [SerializeField]
        private float time = 5.0f;

        /// <summary>
        /// The time allowed to make a choice.
        /// </summary>
        public float Time { get { return time; } }

        /// <summary>
        /// The default choice to make if the user fails to choose in time.
        /// </summary>
        public IChoice DefaultChoice { get { return defaultChoice; } }

        /// <inheritdoc/>
        public override Object Instantiate(IGraph parent, HideFlags hideFlags = IObjectExtensions.DefaultHideFlags)
        {
            TimedChoiceNode timedChoiceNode = base.Instantiate(parent, hideFlags) as TimedChoiceNode;

            // The default is remapped to the clone's choice at the same position, so it refers to
            // the clone's copy. If defaultChoice is not in the list, IndexOf returns -1 and the
            // lookup throws.
            int index = choices.IndexOf(defaultChoice);
            timedChoiceNode.defaultChoice = timedChoiceNode.choices[index] as AbstractChoice;

            return timedChoiceNode;
        }
    }
}
