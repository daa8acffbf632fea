/*
 * A choice that, once picked, makes its serialized character settings the local player's
 * character, after the base image-choice selection has run.
 */
using GarneNia.Player;
using elbeRo.AssetVerifier.Attributes;
using StoryTime.Characters;
using StoryTime.StoryStateMachine.Choices;
using UnityEngine;

namespace GarneNia.StorySystem.Choices
{
    /// <summary>
    /// Change the Raltarix Character
    /// </summary>
    [AddComponentMenu("Raltarix/Raltarix: Character")]
    public class CharacterChoice
        : ImageChoice
    {
        [SerializeField]
        [VerifyNotNull]
        private CharacterSettings character;

        public CharacterSettings Character
        {
            get { return character; }
        }

        public override void OnSelected()
        {
            base.OnSelected();

            // Unlike the avatar and customization choices, this calls LocalPlayer directly instead
            // of going through the player character's controller.
            LocalPlayer.Instance.SetPlayerCharacter(character);
        }
    }
}
