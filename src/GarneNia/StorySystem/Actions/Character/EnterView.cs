using GarneNia.Character;
using StoryTime.StoryStateMachine;
using UnityEngine;

namespace GarneNia.StorySystem.Actions.Character {
    /// <summary>
    /// Adds the player or character to the story view.
    /// </summary>
    [AddComponentMenu("Raltarix/Character/Character: Enter View")]
    public sealed class EnterView : AbstractCharacterAction {
        /// <summary>
        /// When set to true, the tag will be set to 'Overflow'. Can only be used in narration.
        /// </summary>
        [SerializeField]
        private bool overflow = true;
        
        /// <summary>
        /// Optional tag.
        /// </summary>
        [SerializeField]
        [HideInInspector]
        private string tag = StoryTags.Untagged;

        /// <summary>
        /// When set to true, the tag will be set to 'Overflow'. Can only be used in narration.
        /// </summary>
        public bool Overflow {
            get { return overflow; }
            set { overflow = value; }
        }
        
        /// <summary>
        /// Optional tag.
        /// </summary>
        public string Tag {
            get { return tag; }
            set { tag = value; }
        }

        /// <summary>
        /// When the state enters.
        /// </summary>
        public override void OnStateEnter() {
            base.OnStateEnter();
            // The record can be null when no character is set; it is still passed on to the
            // runtime.
            ICharacterRecord character = GetCharacterRecord(Character, Player);
            (Runtime as IStoryRuntime).AddOrUpdateCharacterToView(character, tag, overflow);
        }
    }
}
