/*
 * Shows or hides the shutter mask singleton when the state is entered, depending on the serialized
 * flag, without pausing the story.
 */
using GarneNia.UI.Dialogs;
using elbeRo.Singleton;
using StoryTime.StoryStateMachine.Actions;
using UnityEngine;

namespace GarneNia.StorySystem.Actions.UI
{
    [AddComponentMenu("Raltarix/UI/UI: Show Shutter")]
    public class ShowShutter : AbstractAction
    {
        /// <summary>
        /// Defaults to true, so a newly added action shows the shutter.
        /// </summary>
        [SerializeField]
        private bool show = true;

        public override void OnStateEnter()
        {
            base.OnStateEnter();
            if(show)
            {
                ShutterMask.Instance.Show();
            }
            else
            {
                ShutterMask.Instance.Hide();
            }
        }
    }
}
