/*
 * Adds or updates the selected character in the story view, always with the untagged tag and
 * overflow turned on.
 */
using GarneNia.Character;
using StoryTime.StoryStateMachine;
using StoryTime.StoryStateMachine.Actions;
using UnityEngine;

namespace GarneNia.StorySystem.Actions.Character {
    [AddComponentMenu("StoryTime/Character/Character: Overflow")]
    public sealed class Overflow : AbstractCharacterAction {
        public override void OnStateEnter() {
            base.OnStateEnter();
            // Is null when no character is set and Player is false, and is passed on unchanged.
            ICharacterRecord character = GetCharacterRecord(Character, Player);
            (Runtime as IStoryRuntime).AddOrUpdateCharacterToView(character, StoryTags.Untagged, true);
        }
    }
}
