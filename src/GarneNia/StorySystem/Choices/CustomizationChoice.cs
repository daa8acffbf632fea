/*
 * A choice that, once picked, applies its customization settings to the player character under the
 * named skin, using the slot carried by the settings themselves.
 */
using GarneNia.Character;
using GarneNia.Character.Customization;
using GarneNia.Player;
using elbeRo.AssetVerifier.Attributes;
using StoryTime.StoryStateMachine.Choices;
using UnityEngine;

namespace GarneNia.StorySystem.Choices
{
    /// <summary>
    /// Change the Raltarix Character Customization.
    /// </summary>
    [AddComponentMenu("Raltarix/Raltarix: Customization")]
    public class CustomizationChoice
        : ImageChoice
    {
        [SerializeField]
        [VerifyNotNull]
        private CustomizationSettings customization;

        /// <summary>
        /// Defaults to "Default" and is marked for verification as non-empty.
        /// </summary>
        [SerializeField]
        [VerifyNotNullOrEmpty]
        private string skin = "Default";

        public CustomizationSettings Customization
        {
            get { return customization; }
        }

        public override void OnSelected()
        {
            base.OnSelected();

            var playerRecord = LocalPlayer.Instance.Record.PlayerCharacterRecord;
            // The slot comes from customization.Slot, so the settings asset decides which slot is
            // replaced.
            playerRecord.Controller.SetCustomization(skin, customization.Slot, customization);
        }
    }
}
