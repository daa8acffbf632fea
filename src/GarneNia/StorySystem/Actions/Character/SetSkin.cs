using GarneNia.Character;
using StoryTime.StoryStateMachine;
using elbeRo.StateMachine.Parameters;
using UnityEngine;

namespace GarneNia.StorySystem.Actions.Character {
    /// <summary>
    /// Assigns a skin to the current character.
    /// </summary>
    [AddComponentMenu("Raltarix/Character/Character: Set Skin")]
    public sealed class SetSkin : AbstractCharacterAction {
        /// <summary>
        /// The name of the skin to set.
        /// </summary>
        [SerializeField]
        private string skinName = "Default";

        /// <summary>
        /// An optional skin parameter that can be read by state machine nodes during the story. Nodes include dialog branch, dialog instant branch, etc.
        /// </summary>
        [SerializeField]
        [Parameter(Optional = ParameterAttribute.OptionalType.Optional)]
        private StringParameter skinNameParameter = "Default";

        /// <summary>
        /// The name of the skin to set.
        /// </summary>
        public string SkinName {
            get { return skinName; }
            set { skinName = value; }
        }
        
        /// <summary>
        /// The name of the optional parameter. This is used internally to determine which type of story branch to use. Nodes include dialog branch, dialog instant branch, etc.        
        /// </summary>
        public string SkinParameterName {
            // Returns the parameter's value, not its name.
            get { return skinNameParameter.Value; }
        }

        /// <summary>
        /// When the state enters.
        /// </summary>
        public override void OnStateEnter() {
            base.OnStateEnter();
            ICharacterRecord record = GetCharacterRecord( Character, Player);
            if (record != null) {
                // The fixed skin name wins; the parameter is used only when the name is empty.
                record.Controller.SetSkin(    !string.IsNullOrEmpty(skinName) ? skinName : 
                                                        skinNameParameter.Value);
            }
        }
    }
}
