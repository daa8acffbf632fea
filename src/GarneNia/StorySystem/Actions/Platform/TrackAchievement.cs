/*
 * Reports the configured achievement event name and progress value to AchievementsManager every
 * time its state is entered, with the third argument fixed to true.
 */
using GarneNia.Platform.Social;
using StoryTime.StoryStateMachine.Actions;

namespace GarneNia.StorySystem.Actions.Platform
{
    [UnityEngine.AddComponentMenu("Raltarix/Platform/Platform: Track Achievement")]
    public sealed class TrackAchievement : AbstractAction
    {
        [UnityEngine.SerializeField]
        private string eventName;
        [UnityEngine.SerializeField]
        private float progress;

        public override void OnStateEnter()
        {
            base.OnStateEnter();

            AchievementsManager.TrackAchievement(eventName, progress, true);
        }
    }
}
