/*
 * Shifts the relationship between two characters by the same relation amount in both directions,
 * first from-to and then to-from.
 */
using GarneNia.Character;
using elbeRo.StateMachine.Parameters;
using UnityEngine;

namespace GarneNia.StorySystem.Actions.Character {
    [AddComponentMenu("Raltarix/Character/Character: Change Relationship")]
    public sealed class ChangeRelationship : AbstractRelationshipAction {
        [SerializeField]
        private FloatParameter relation = 0.0f;

        protected override void RelationshipAction(ICharacterRecord from, ICharacterRecord to) {
            from.Controller.ChangeRelationshipTo(to, relation);
            to.Controller.ChangeRelationshipTo(from, relation);
        }
    }
}
