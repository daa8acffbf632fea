/*
 * A choice that, once picked, sets its serialized avatar on the local player's character through
 * that character's controller, after the base image-choice selection has run.
 */
using GarneNia.Character;
using GarneNia.Player;
using elbeRo.AssetVerifier.Attributes;
using StoryTime.StoryStateMachine.Choices;
using UnityEngine;
using Avatar = GarneNia.Character.Avatar;

namespace GarneNia.StorySystem.Choices
{
    /// <summary>
    /// Change the Raltarix Avatar
    /// </summary>
    [AddComponentMenu("Raltarix/Raltarix: Avatar")]
    public class AvatarChoice
        : ImageChoice
    {
        [SerializeField]
        [VerifyNotNull]
        private Avatar avatar;

        public Avatar Avatar
        {
            get { return avatar; }
        }

        public override void OnSelected()
        {
            base.OnSelected();

            // The player character record is looked up at selection time rather than cached on the
            // choice.
            var playerRecord = LocalPlayer.Instance.Record.PlayerCharacterRecord;
            playerRecord.Controller.SetAvatar(avatar);
        }
    }
}
