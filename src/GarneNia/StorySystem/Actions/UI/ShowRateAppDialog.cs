/*
 * Shows the rate-app dialog the first time this action is reached, pausing the story until the
 * dialog's callback resumes it.
 */
using GarneNia.UI.Dialogs;
using elbeRo.Singleton;
using StoryTime;
using StoryTime.StoryStateMachine.Actions;
using UnityEngine;

namespace GarneNia.StorySystem.Actions.UI
{
    [AddComponentMenu("Raltarix/UI/UI: Show Rate App Dialog")]
    public class ShowRateAppDialog
        : AbstractAction
    {
        public override void OnStateEnter()
        {
            base.OnStateEnter();

            // When the dialog has been shown before, the story is never paused and moves on at
            // once.
            if(RateAppDialog.HasNotBeenShownBefore)
            {
                Runtime.Pause();
                RateAppDialog.Show(() => Runtime.Continue());
            }
        }
    }
}
