using GarneNia.UI.Dialogs;
using GarneNia.Character;
using elbeRo.Singleton;
using elbeRo.UI.Window;
using UnityEngine;

namespace GarneNia.StorySystem.Actions.Character {
    /// <summary>
    /// Shows a character introduction dialog, with an optional headline.
    /// </summary>
    [AddComponentMenu("Raltarix/Character/Character: Show Introduction")]
    public sealed class ShowIntroduction : AbstractCharacterAction {
        /// <summary>
        /// An optional headline to display.
        /// </summary>
        [SerializeField]
        private string headline;
        
        /// <summary>
        /// When the state enters.
        /// </summary>
        public override void OnStateEnter() {
            base.OnStateEnter();
            ICharacterRecord record = GetCharacterRecord(Character, Player);
            if (record != null) {
                // The story waits until the dialog closes, then continues from the handler.
                Runtime.Pause();
                // Subscribes each time the state enters; the handler is removed again on exit so
                // it cannot fire twice.
                MonoBehaviourSingleton<CharacterIntroductionDialog>.Instance.OnDeactivationCompleted += HandleCharacterIntroductionDeactivatedEvent;
                MonoBehaviourSingleton<CharacterIntroductionDialog>.Instance.Show(record,headline);
            }
        }
        
        /// <summary>
        /// When the state exits.
        /// </summary>
        public override void OnStateExit() {
            base.OnStateExit();
            MonoBehaviourSingleton<CharacterIntroductionDialog>.Instance.OnDeactivationCompleted -= HandleCharacterIntroductionDeactivatedEvent;
        }

        /// <summary>
        /// Once the character introduction dialog has been closed, we continue the narrative.
        /// </summary>
        /// <param name="window">The window that was deactivated.</param>
        private void HandleCharacterIntroductionDeactivatedEvent(IWindow window) {
            Runtime.Continue();
        }
    }
}
