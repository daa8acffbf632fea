using elbeRo.StateMachine.Parameters;
using StoryTime.Characters;
using UnityEngine;
using elbeRo.StateMachine.Conditions;

namespace GarneNia.StorySystem.Conditions.Character
{
    /// <summary>
    /// Condition to determine if a character, or the local Player, is male.
    /// </summary>
    [AddComponentMenu("Raltarix/Character/Character: Is Male")]
    public sealed class IsMale :
        AbstractCharacterCondition
    {
        [SerializeField]
        private bool equals = true;

        public override bool Validate()
        {
            var characterRecord = GetCharacterRecord(Character, Player);
            // Checks the flag bit, so a character marked with several genders still counts as
            // male.
            var hasMaleFlag = (characterRecord.Settings.Gender & Gender.Male) != 0;
            return hasMaleFlag == equals;
        }
    }
}
