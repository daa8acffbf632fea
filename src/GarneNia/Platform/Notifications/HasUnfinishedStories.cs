/*
 * A notification condition that holds when the local player is initialized and has an unfinished
 * story. When customStory is set, only the chosen story counts, and it must also be unlocked.
 * Before the player is initialized the condition is false.
 */
using GarneNia.Player;
using GarneNia.StorySystem;
using elbeRo.Attributes;
using elbeRo.AssetVerifier.Attributes;
using StoryTime.StoryStateMachine;
using UnityEngine;

namespace GarneNia.Platform.Notifications
{
    [AddComponentMenu("Raltarix/Raltarix: Has Unfinished Stories")]
    public sealed class HasUnfinishedStories : AbstractLocalNotificationCondition
    {
        [SerializeField]
        private bool customStory;

        [SerializeField]
        [HideIf("customStory", false)]
        [VerifyNotNull]
        private StoryController story;

        public override bool IsValid()
        {
            LocalPlayer player = LocalPlayer.Instance;
            if (player.IsInitialized)
            {
                if (customStory)
                {
                    GarneNia.StorySystem.StoryRecord storyRecord = player.Record.Stories.FindFirst((record) => { return record.StoryController == story; });
                    return storyRecord && !storyRecord.IsFinished && storyRecord.IsUnlocked;
                }
                // The found record converts to bool, so any unfinished story gives true and no
                // match gives false.
                return player.Record.Stories.FindFirst((record) => { return !record.IsFinished; });
            }
            return false;
        }
    }
}
