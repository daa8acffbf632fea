/*
 * The base for conditions that test one character's relation to another. It resolves a source
 * record from the inherited fields and a target record from its own fields, then hands both to the
 * abstract Predicate.
 */
using GarneNia.Character;
using elbeRo.Attributes;
using elbeRo.StateMachine.Conditions;
using StoryTime.Characters;
using ICharacterRecord = GarneNia.Character.ICharacterRecord;
using UnityEngine;
using elbeRo.StateMachine.Parameters;
using GarneNia.StorySystem.Conditions.Character;

namespace GarneNia.StorySystem.Conditions.Character
{
    public abstract class AbstractRelationshipCondition : 
        AbstractCharacterCondition
    {
        [SerializeField]
        private bool toPlayer;

        [SerializeField]
        [HideIf("toPlayer", true)]
        private CharacterSettings toCharacter;

        /// <summary>
        /// Determines if <paramref name="from"/>, 
        /// toward <paramref name="to"/>, matches
        /// some predicate.
        /// </summary>
        protected abstract bool Predicate(ICharacterRecord from, ICharacterRecord to);

        public override bool Validate()
        {
            // Both sides go through the same GetCharacterRecord rules, so a true toPlayer flag
            // overrides toCharacter.
            var from = GetCharacterRecord(Character, Player);
            var to = GetCharacterRecord(toCharacter, toPlayer);
            // If either side fails to resolve, the result comes from base.Validate instead of
            // Predicate, so subclasses only ever see two non-null records.
            if(from != null && to != null)
            {
                return Predicate(from, to);
            }

            return base.Validate();
        }
    }
}
