using elbeRo.StateMachine.Parameters;
using GarneNia.Character;
using elbeRo.StateMachine;
using UnityEngine;

namespace GarneNia.StorySystem.Conditions.Character
{
    /// <summary>
    /// Condition to compare the relationship of one character with a target character (or user).
    /// </summary>
    [AddComponentMenu("Raltarix/Character/Character: Compare Relationship")]
    public sealed class CompareRelationship :
        AbstractRelationshipCondition
    {
        [SerializeField]
        private Comparer comparer;

        /// <summary>
        /// The threshold is a parameter, so it can be bound to a story value instead of a constant.
        /// </summary>
        [SerializeField]
        private FloatParameter relation = 0;

        protected override bool Predicate(ICharacterRecord from, ICharacterRecord to)
        {
            var relationship = from.GetRelationshipTo(to);
            // Compares the relationship of "from" toward "to", which need not match the reverse
            // direction.
            return StateMachineUtils.CompareFloat(relationship, relation.Value, comparer);
        }
    }
}
