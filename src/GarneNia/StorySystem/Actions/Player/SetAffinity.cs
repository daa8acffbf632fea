/*
 * Sets or steps an integer affinity parameter within 0 to 3 when its state is entered. The
 * inspector choice picks one of six callbacks from a static table: four assign a fixed level, and
 * two add or subtract one and clamp. The old value is kept in AffinityParameterBefore before each
 * change, and the ISetParameterAction members report which parameter is modified.
 */
using System.Collections.Generic;
using System.ComponentModel;
using StoryTime.StoryStateMachine.Actions;
using elbeRo.StateMachine.Parameters;
using UnityEngine;
using ParameterAttribute = elbeRo.StateMachine.Parameters.ParameterAttribute;
using System;
using elbeRo.StateMachine.Actions.Parameter;

namespace GarneNia.StorySystem.Actions.Player
{
    [AddComponentMenu("Raltarix/Player/Player: Set Affinity")]
    [Description("Allows modification of an affinity parameter.  The parameter's value cannot be changed below 0 or above 3.")]
    public sealed class SetAffinity : AbstractAction, ISetParameterAction
    {
        /// <summary>
        /// The first four members set an absolute level and the last two move by one; each has an
        /// entry in ActionCallbacks.
        /// </summary>
        public enum AffinityAction
        {
            [Description("Dislike - 0")]
            kDislike,
            [Description("Neutral - 1")]
            kNeutral,
            [Description("Like - 2")]
            kLike,
            [Description("Love - 3")]
            kLove,
            [Description("Up 1")]
            kUpOne,
            [Description("Down 1")]
            kDownOne,
        }

        [SerializeField]
        [Tooltip("The affinity parameter to modify.  Value will be fixed between 0 and 3 inclusive.")]
        private IntParameter affinityParameter = null;

        [SerializeField]
        [Tooltip("The new value or modification to the affinity.  Will ensure value is kept between 0 and 3 inclusive.")]
        private AffinityAction setTo = AffinityAction.kDislike;

        /// <summary>
        /// Shared by every instance; kLike writes 0 + 2 = 2, and kUpOne on a value of 3 computes
        /// Clamp(4, 0, 3) = 3, so repeated steps stop at the bounds.
        /// </summary>
        private static readonly Dictionary<AffinityAction, Action<IntParameter>> ActionCallbacks = new Dictionary<AffinityAction, Action<IntParameter>>()
        {
            { AffinityAction.kDislike, (IntParameter parameter) => {parameter.Value = MinAffinityValue; } },
            { AffinityAction.kNeutral, (IntParameter parameter) => {parameter.Value = MinAffinityValue + 1; } },
            { AffinityAction.kLike, (IntParameter parameter) => {parameter.Value = MinAffinityValue + 2; } },
            { AffinityAction.kLove, (IntParameter parameter) => {parameter.Value = MaxAffinityValue; } },
            { AffinityAction.kUpOne, (IntParameter parameter) => {parameter.Value = Mathf.Clamp(parameter.Value + 1, MinAffinityValue, MaxAffinityValue); } },
            { AffinityAction.kDownOne, (IntParameter parameter) => {parameter.Value = Mathf.Clamp(parameter.Value - 1, MinAffinityValue, MaxAffinityValue); } },
        };

        /// <summary>
        /// The fixed levels in ActionCallbacks derive from these bounds: kNeutral and kLike are
        /// offsets from the minimum, and kLove equals the maximum.
        /// </summary>
        public const int MinAffinityValue = 0;
        public const int MaxAffinityValue = 3;

        public int Affinity
        {
            // Returns -1, outside the 0 to 3 range, to mark that no parameter is assigned.
            get { return affinityParameter != null ? affinityParameter.Value : -1; }
        }

        public IntParameter AffinityParameter
        {
            get { return affinityParameter; }
            set { affinityParameter = value; }
        }

        public AffinityAction SetTo
        {
            get { return setTo; }
            set { setTo = value; }
        }

        #region ISetParameterAction Members

        /// <summary>
        /// Assigned an int before each change, which relies on IntParameter converting implicitly
        /// from int.
        /// </summary>
        public IntParameter AffinityParameterBefore { get; set; }

        public bool IsModifyingAParameter
        {
            // Checks the referenced story parameter, not the wrapper field.
            get { return AffinityParameter.Parameter != null; }
        }

        #endregion

        #region AbstractAction Interface Implementations

        /// <inheritdoc />
        public override void OnStateEnter()
        {
            base.OnStateEnter();
            AdjustAffinity();
        }
        #endregion

        #region Affinity Modification Helpers

        /// <summary>
        /// Adjusts the affinity value as specified in the Unity inspector.  Will keep value between <see cref="MinAffinityValue"/> and <see cref="MaxAffinityValue"/>.
        /// </summary>
        private void AdjustAffinity()
        {
            // With no parameter assigned, nothing changes and AffinityParameterBefore keeps its
            // old value.
            if (affinityParameter == null)
            {
                return;
            }

            // Skips setTo values missing from the table, such as an arbitrary integer cast to the
            // enum; then nothing is recorded or changed.
            if (ActionCallbacks.ContainsKey(setTo))
            {
                // Recorded before the callback runs so the previous value survives the write.
                AffinityParameterBefore = affinityParameter.Value;
                ActionCallbacks[setTo].Invoke(affinityParameter);
            }
        }
        #endregion
        
        #region ISetParameterAction Members

        public bool IsModifyingSpecificParameter(string parameterName)
        {
            // Case-sensitive name comparison; false when no story parameter is referenced.
            return IsModifyingAParameter ? AffinityParameter.Parameter.Name == parameterName : false;
        }

        #endregion
    }
}
