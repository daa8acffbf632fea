/*
 * The base for story conditions about a character. It holds either a player flag or a character
 * settings reference and resolves them to a character record for derived conditions.
 */
using GarneNia.Character;
using GarneNia.Player;
using elbeRo.Attributes;
using elbeRo.StateMachine;
using elbeRo.StateMachine.Conditions;
using StoryTime.Characters;
using ICharacterRecord = GarneNia.Character.ICharacterRecord;
using StoryTime.StoryStateMachine;
using UnityEngine;

namespace GarneNia.StorySystem.Conditions.Character
{
    /// <summary>
    /// Require a character to meet some condition.
    /// </summary>
    public abstract class AbstractCharacterCondition
        : SerializedCondition, IStoryCondition
    {
        [SerializeField]
        private bool player;

        [SerializeField]
        [HideIf("player", true)]
        private CharacterSettings character;

        protected bool Player
        {
            get { return player; }
        }

        protected CharacterSettings Character
        {
            get { return character; }
        }

        /// <summary>
        /// The player flag wins: when it is true, the local player's record is returned and
        /// character is ignored. Otherwise an unset character gives null, and the result of
        /// CharacterManager.LoadOrCreate is cast with as, so the method also returns null when that
        /// result is not a GarneNia ICharacterRecord.
        /// </summary>
        protected ICharacterRecord GetCharacterRecord(CharacterSettings character, bool player)
        {
            if(player)
            {
                return LocalPlayer.Instance.Record.PlayerCharacterRecord;
            }
            if(character)
            {
                return CharacterManager.LoadOrCreate(character) as ICharacterRecord;
            }
            return null;
        }
    }
}
