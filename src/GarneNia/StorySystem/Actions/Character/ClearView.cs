using StoryTime.StoryStateMachine.Actions;
using UnityEngine;

namespace GarneNia.StorySystem.Actions.Character {
    /// <summary>
    /// Clears all characters from the story view.
    /// </summary>
    [AddComponentMenu("StoryTime/Character/Character: Clear Story")]
    public sealed class ClearView : AbstractAction {
        /// <summary>
        /// When the state enters.
        /// </summary>
        public override void OnStateEnter() {
            // Assumes the runtime implements IStoryRuntime; otherwise the cast yields null and the
            // call throws.
            base.OnStateEnter();
            (Runtime as IStoryRuntime).RemoveAllCharactersFromView();
        }
    }
}
