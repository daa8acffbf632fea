using SdkCore;
using StoryTime.StoryStateMachine.Nodes;
using UnityEngine;
using UnityEngine.Assertions;
using System;
using System.Collections.Generic;
using elbeRo.StateMachine.Parameters;
using elbeRo.Attributes;
using elbeRo.AssetVerifier.Attributes;
using elbeRo.Graphs;
using elbeRo.StateMachine;
using ITransition = elbeRo.Graphs.ITransition;
using StoryTime.Characters;
using GarneNia.Player;

namespace GarneNia.StorySystem.Nodes
{
    /// <summary>
    /// Logic nodes let us take a different branch in the story graph, depending on the value of a parameter in the story.  If the condition resolves to true,
    /// the "true" branch is followed, otherwise, the false branch will be used.
    /// </summary>
    [AddComponentMenu("Create/Logic Node")]
    [Serializable]
    public class LogicNode : StoryNode
    {
        [SerializeField, VerifyNotNull]
        private string selectedParameterName = string.Empty;

        [SerializeField]
        private SerializedParameter targetParameter;

        [SerializeField]
        private Comparer comparisonMode;

        /// <summary>
        /// The inclusive comparisons are built as negations: "&gt;=" is "not less than" and "&lt;="
        /// is "not greater than". This relies on ValueLessThan and ValueGreaterThan being exact
        /// opposites apart from equality.
        /// </summary>
        private static readonly ReadOnlyDictionary<Comparer, Func<IStateMachineParameter, IStateMachineParameter, bool>> ValidationFunctors = new ReadOnlyDictionary<Comparer, Func<IStateMachineParameter, IStateMachineParameter, bool>>(new Dictionary<Comparer, Func<IStateMachineParameter, IStateMachineParameter, bool>>()
        {
            { Comparer.EqualTo, (IStateMachineParameter lhs, IStateMachineParameter rhs) => { return lhs.ValueEquals(rhs); } },
            { Comparer.NotEqualTo, (IStateMachineParameter lhs, IStateMachineParameter rhs) => { return !lhs.ValueEquals(rhs); } },
            { Comparer.GreaterThan, (IStateMachineParameter lhs, IStateMachineParameter rhs) => { return lhs.ValueGreaterThan(rhs); } },
            { Comparer.GreaterThanOrEqualTo, (IStateMachineParameter lhs, IStateMachineParameter rhs) => { return !lhs.ValueLessThan(rhs); } },
            { Comparer.LessThan, (IStateMachineParameter lhs, IStateMachineParameter rhs) => { return lhs.ValueLessThan(rhs); } },
            { Comparer.LessThanOrEqualTo, (IStateMachineParameter lhs, IStateMachineParameter rhs) => { return !lhs.ValueGreaterThan(rhs); } },
        });

        /// <summary>
        /// Construct a logic node.
        /// </summary>
        public LogicNode() : base()
        {
            // Goes through the property; EqualTo is also the default enum value.
            ComparisonMode = Comparer.EqualTo;
        }

        /// <summary>
        /// The name of the parameter used in the condition query.
        /// </summary>
        public string SelectedParameterName
        {
            get { return selectedParameterName; }
            // The setter is empty, so assigning it does nothing; the value comes only from
            // serialized data or from Instantiate, which writes the field directly.
            set { }
        }

        /// <summary>
        /// The target runtime parameter to check against.
        /// </summary>
        public SerializedParameter TargetParameter { get { return targetParameter; } private set { targetParameter = value; } }

        /// <summary>
        /// How to compare two parameters together, to determine which branch to follow.
        /// </summary>
        public Comparer ComparisonMode { get { return comparisonMode; } set { comparisonMode = value; } }

        /// <inheritdoc/>
        public override UnityEngine.Object Instantiate(IGraph parent, HideFlags hideFlags = IObjectExtensions.DefaultHideFlags)
        {
            // The base copy does not carry these serialized fields, so each one is copied by hand.
            // The target parameter is shared by reference, not cloned.
            LogicNode logicNode = base.Instantiate(parent, hideFlags) as LogicNode;

            logicNode.selectedParameterName = SelectedParameterName;
            // Both copies refer to the same SerializedParameter object.
            logicNode.targetParameter = TargetParameter;
            logicNode.ComparisonMode = ComparisonMode;

            return logicNode;
        }

        /// <inheritdoc/>
        public override INode GetNextNode()
        {
            bool result = CheckCondition();

            // The true branch leaves the "TrueSlot" slot, and the false branch leaves the ordinary
            // "Out" slot.
            ITransition onTrueTransitions = transitions.Find(x => x.FromSlot == "TrueSlot");

            // The condition is checked last, but it was already evaluated above, so CheckCondition
            // runs even when there is no true transition.
            if (onTrueTransitions != null && !onTrueTransitions.Mute && onTrueTransitions.Validate() && result)
            {
                return onTrueTransitions.GetNextNode();
            }

            // A false result, or a missing, muted or invalid true transition, falls through to the
            // "Out" slot.
            ITransition onFalseTransitions = transitions.Find((x) => x.FromSlot == "Out");

            if (onFalseTransitions != null && !onFalseTransitions.Mute && onFalseTransitions.Validate())
            {
                return onFalseTransitions.GetNextNode();
            }

            // Reached only when the "Out" transition is also unusable; returning null ends
            // traversal from this node.
            Debug.LogError("Must have transitions from both true and false slots");
            return null;
        }

        /// <summary>
        /// Check the current condition that this node represents.
        /// </summary>
        /// <returns>True if condition holds.</returns>
        public bool CheckCondition()
        {
            // Unconfigured nodes count as false and follow the "Out" branch instead of throwing.
            if (String.IsNullOrEmpty(SelectedParameterName) || TargetParameter == null)
            {
                return false;
            }

            // Assumes Controller is a StateMachineController; any other controller makes the cast
            // null and this throws.
            IStateMachineParameter parameter = (Controller as StateMachineController).GetParameter(SelectedParameterName);

            // An unknown parameter name also resolves to false.
            if (parameter == null)
            {
                return false;
            }

            // Guards against enum values that have no entry in the table, such as stale serialized
            // data.
            if (!ValidationFunctors.ContainsKey(ComparisonMode))
            {
                return false;
            }

            // The live runtime parameter is the left side, so GreaterThan means "runtime value >
            // target".
            return ValidationFunctors[ComparisonMode].Invoke(parameter, TargetParameter);
        }
    }
}
