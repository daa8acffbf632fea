using GarneNia.Character;
using elbeRo.Attributes;
using StoryTime.Characters;
using ICharacterRecord = GarneNia.Character.ICharacterRecord;
using UnityEngine;

namespace GarneNia.StorySystem.Actions.Character {
    /// <summary>
    /// Describes an action that shows a relationship meter between two characters.
    /// </summary>
    public abstract class AbstractRelationshipAction : AbstractCharacterAction {
        /// <summary>
        /// When set to true, a player reference will be added to the story.
        /// </summary>
        [SerializeField]
        private bool toPlayer = false;
        
        /// <summary>
        /// The character asset that the relationship is directed toward.
        /// </summary>
        [SerializeField]
        [HideIf("toPlayer", true)]
        private CharacterSettings toCharacter;

        /// <summary>
        /// When this action enters.
        /// </summary>
        public override void OnStateEnter() {
            base.OnStateEnter();
            var from = GetCharacterRecord(Character, Player);
            var to = GetCharacterRecord(toCharacter, toPlayer);
            // Skips silently when either side cannot be resolved.
            if (from != null && to != null) {
                RelationshipAction(from, to);
            }
        }
        
        /// <summary>
        /// Performes an action based on the character record and the target character record.
        /// </summary>
        /// <param name="from">The original character.</param>
        /// <param name="to">The target character.</param>
        protected abstract void RelationshipAction(ICharacterRecord from, ICharacterRecord to);
    }
}
