/*
 * Sets the relationship between two characters to the same relation value in both directions,
 * first from-to and then to-from.
 */
using GarneNia.Character;
using elbeRo.StateMachine.Parameters;
using UnityEngine;

namespace GarneNia.StorySystem.Actions.Character {
    [AddComponentMenu("Raltarix/Character/Character: Set Relationship")]
    public sealed class SetRelationship : AbstractRelationshipAction {
        [SerializeField]
        private FloatParameter relation = 0.0f;

        protected override void RelationshipAction(ICharacterRecord from, ICharacterRecord to) {
            from.Controller.SetRelationshipTo(to, relation);
            to.Controller.SetRelationshipTo(from, relation);
        }
    }
}
