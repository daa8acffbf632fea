using GarneNia.Character;
using GarneNia.Character.Customization;
using UnityEngine;

namespace GarneNia.StorySystem.Actions.Character {
    /// <summary>
    /// Sets a customization settings for the current character.
    /// </summary>
    [AddComponentMenu("Raltarix/Character/Character: Set Customization")]
    public sealed class SetCustomization : AbstractCharacterAction {
        /// <summary>
        /// The customization to apply to the target skin.
        /// </summary>
        [SerializeField]
        private CustomizationSettings customization;
        
        /// <summary>
        /// The skin name to target. By default, event records always have the 'Default' skin.
        /// </summary>
        [SerializeField]
        private string skinName = "Default";
        
        /// <summary>
        /// The slot name to target. By default, event records will have the 'Misc' slot.
        /// </summary>
        [SerializeField]
        private string slotName = "Misc";
        
        /// <summary>
        /// The expression name to target. By default event records won't have an expression.
        /// </summary>
        [SerializeField]
        private string expressionName = string.Empty;

        /// <summary>
        /// When the state enters.
        /// </summary>
        public override void OnStateEnter() {
            base.OnStateEnter();
            ICharacterRecord record = GetCharacterRecord(Character, Player);
            if (record != null) {
                // An empty expression name picks the overload without an expression.
                if (!string.IsNullOrEmpty(expressionName)) {
                    record.Controller.SetCustomization(skinName, slotName, expressionName, customization);
                } else {
                    record.Controller.SetCustomization(skinName, slotName, customization);
                }
            }
        }
    }
}
