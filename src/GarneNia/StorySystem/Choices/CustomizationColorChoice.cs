/*
 * A choice that, once picked, sets a color on one customization slot of one skin of the player
 * character, with all three values taken from serialized fields.
 */
using GarneNia.StorySystem.Choices;
using StoryTime.StoryStateMachine.Choices;
using UnityEngine;
using GarneNia.Player;
using GarneNia.Character;
using GarneNia.Character.Customization;
using elbeRo.AssetVerifier.Attributes;

namespace GarneNia.StorySystem.Choices
{
    /// <summary>
    /// Change the Raltarix Character Customization Color.
    /// </summary>
    [AddComponentMenu("Raltarix/Raltarix: Customization Color")]
    public class CustomizationColorChoice
        : ImageChoice
    {
        /// <summary>
        /// White unless it is set in the inspector.
        /// </summary>
        [SerializeField]
        private Color color = Color.white;

        /// <summary>
        /// The slot is named by a plain string, defaulting to "Hair", whereas CustomizationChoice
        /// takes its slot from the settings asset.
        /// </summary>
        [SerializeField]
        [VerifyNotNull]
        private string slot = "Hair";

        [SerializeField]
        [VerifyNotNullOrEmpty]
        private string skin = "Default";

        public override void OnSelected()
        {
            base.OnSelected();

            var playerRecord = LocalPlayer.Instance.Record.PlayerCharacterRecord;
            playerRecord.Controller.SetCustomizationColor(skin, slot, color);
        }
    }
}
