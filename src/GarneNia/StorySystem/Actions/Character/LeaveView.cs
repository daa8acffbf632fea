using GarneNia.Character;
using UnityEngine;

namespace GarneNia.StorySystem.Actions.Character {
    /// <summary>
    /// Removes the player or character from the story view.
    /// </summary>
    [AddComponentMenu("StoryTime/Character/Character: Leave Story")]
    public sealed class LeaveView : AbstractCharacterAction {
        /// <summary>
        /// When the state enters.
        /// </summary>
        public override void OnStateEnter() {
            base.OnStateEnter();
            // The record may be null here; the runtime receives it as is.
            ICharacterRecord character = GetCharacterRecord(Character, Player);
            (Runtime as IStoryRuntime).RemoveCharacterFromView(character);
        }
    }
}
