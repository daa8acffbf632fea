using GarneNia.Character;
using UnityEngine;
using Avatar = GarneNia.Character.Avatar;

namespace GarneNia.StorySystem.Actions.Character {
    /// <summary>
    /// Used to set an avatar for the current character.
    /// </summary>
    [AddComponentMenu("Raltarix/Character/Character: Set Avatar")]
    public sealed class SetAvatar : AbstractCharacterAction {
        /// <summary>
        /// The custom avatar to set.
        /// </summary>
        [SerializeField]
        private Avatar avatar;

        /// <summary>
        /// When the state enters.
        /// </summary>
        public override void OnStateEnter() {
            base.OnStateEnter();
            ICharacterRecord record = GetCharacterRecord(Character, Player);
            if (record != null) {
                // A null avatar is still passed on.
                record.Controller.SetAvatar(avatar);
            }
        }
    }
}
