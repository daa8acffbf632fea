using elbeRo.StateMachine.Parameters;
using StoryTime.Characters;
using UnityEngine;
using elbeRo.StateMachine.Conditions;

namespace GarneNia.StorySystem.Conditions.Character
{
    /// <summary>
    /// Condition to determine if a character, or the local Player, is female.
    /// </summary>
    [AddComponentMenu("Raltarix/Character/Character: Is Female")]
    public sealed class IsFemale : 
        AbstractCharacterCondition
    {
        [SerializeField]
        private bool equals = true;

        public override bool Validate()
        {
            // With neither the player flag nor a character set, the record is null and this line
            // throws.
            var characterRecord = GetCharacterRecord(Character, Player);
            // Gender is a flag set, so a character can carry both flags and pass both this check
            // and IsMale.
            var hasFemaleFlag = (characterRecord.Settings.Gender & Gender.Female) != 0;
            return hasFemaleFlag == equals;
        }
    }
}
