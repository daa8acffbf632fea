/*
 * Applies a configured nickname and avatar to one character when a story state is entered,
 * choosing which entry to apply by reading a named story parameter. The parameter's string value
 * is compared with each entry's ParameterValue, and the first match supplies the new name and
 * avatar. If the parameter, a matching entry or a CharacterRecord is missing, nothing changes.
 * Attachment records are resynchronized only when the avatar actually differs, and that happens
 * before the controller is told to switch avatars.
 */
using GarneNia.Character;
using System.Collections.Generic;
using StoryTime.Characters;
using StoryTime.StoryStateMachine;
using StoryTime.StoryStateMachine.Actions;
using elbeRo.StateMachine.Parameters;
using UnityEngine;

namespace GarneNia.Character.Customization {
    [AddComponentMenu("Raltarix/Character/Character: Modify Character")]
    public class ModifyCharacter : AbstractAction {
        [SerializeField]
        [Tooltip("The character that will have modifications applied to it.")]
        private CharacterSettings character;
        
        [SerializeField]
        [Tooltip("The parameter that we will use to select the appropriate modification.")]
        private string parameterName;
        
        /// <summary>
        /// Entries are searched in list order, so if two entries share a ParameterValue, only the
        /// earlier one is ever applied.
        /// </summary>
        [SerializeField]
        [Tooltip("A list of modifications will be chosen depending on the value of the chosen parameter.")]
        private List<ModifyCharacterInformation> characterModifications = new List<ModifyCharacterInformation>();

        public override void OnStateEnter() {
            base.OnStateEnter();
            IStateMachineParameter param = (Parent.Controller as StoryController).GetParameter(parameterName);
            if (param != null) {
                // Matching uses ordinal string equality, so "Blue" does not match "blue"; an empty
                // parameter value matches an entry whose value is also empty.
                ModifyCharacterInformation info = characterModifications.Find(x => x.ParameterValue == param.StringValue);
                if (info != null) {
                    // The `as` cast yields null for any record type other than CharacterRecord,
                    // and that silently skips the whole modification.
                    CharacterRecord record = CharacterManager.LoadOrCreate(character) as CharacterRecord;
                    if (record != null) {
                        record.NickName = info.NewName;
                        // This runs before SetAvatar, so record.Avatar still holds the previous
                        // avatar; setting the same avatar again skips the attachment sync.
                        if (record.Avatar != info.NewAvatar) {
                            record.SynchronizeAttachmentRecords(info.NewAvatar);
                        }
                        record.Controller.SetAvatar(info.NewAvatar);
                    }
                }
            }
        }
        
        /// <summary>
        /// Inspector-edited data; it exposes only getters, so entries cannot change at runtime.
        /// </summary>
        [System.Serializable]
        private class ModifyCharacterInformation {
            [SerializeField]
            [Tooltip("If this value matches the parameter value, these modifications will be applied to the character.")]
            private string parameterValue;

            [SerializeField]
            [Tooltip("The new name that we will change the character's current name to.")]
            private string newName;
            
            [SerializeField]
            private Avatar newAvatar;

            public string ParameterValue {
                get { return parameterValue; }
            }
            
            public string NewName {
                get { return newName; }
            }

            public Avatar NewAvatar {
                get { return newAvatar; }
            }
        }
    }
}
