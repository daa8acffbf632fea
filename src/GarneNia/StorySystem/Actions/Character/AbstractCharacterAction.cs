using elbeRo.Attributes;
using GarneNia.Player;
using GarneNia.Character;
using StoryTime.Characters;
using ICharacterRecord = GarneNia.Character.ICharacterRecord;
using StoryTime.StoryStateMachine.Actions;
using UnityEngine;

namespace GarneNia.StorySystem.Actions.Character {
    /// <summary>
    /// Describes an action that manipulates characters in some way.
    /// </summary>
    public abstract class AbstractCharacterAction : AbstractAction {
        /// <summary>
        /// When set to true, a player reference will be added to the story.
        /// </summary>
        [SerializeField]
        private bool player = false;
        
        /// <summary>
        /// The character asset that will join the story.
        /// </summary>
        [SerializeField]
        [HideIf("player", true)]
        private CharacterSettings character;

        /// <summary>
        /// When set to true, a player reference will be added to the story.
        /// </summary>
        public bool Player {
            get { return player; }
            set { player = value; }
        }
        
        /// <summary>
        /// The character asset that will join the story.
        /// </summary>
        public CharacterSettings Character {
            get { return character; }
            set { character = value; }
        }

        /// <summary>
        /// Retrieves the character record. If we are the player or the character settings are not null, we create a runtime record of the controller that handles the character's actions.
        /// </summary>
        /// <param name="character">The character to retrieve.</param>
        /// <param name="player">Determine if they are the actual player.</param>
        /// <returns>The character controller.</returns>
        protected ICharacterRecord GetCharacterRecord(CharacterSettings character, bool player) {
            ICharacterRecord record;
            if (player) {
                // The player flag wins over the character field, which is then ignored.
                record = (LocalPlayer.Instance.Record.PlayerCharacterRecord);
            } else {
                if (character) {
                    record = (CharacterManager.LoadOrCreate(character) as ICharacterRecord);
                } else {
                    // With no player flag and no character, callers get null and must check before
                    // use.
                    record = (null);
                }
            }
            return record;
        }
    }
}
