using StoryTime.StoryStateMachine;
using StoryTime.StoryStateMachine.Actions;
using elbeRo.StateMachine.Parameters;
using GarneNia.Player;
using UnityEngine;

namespace GarneNia.StorySystem.Actions.Story
{
    [AddComponentMenu("Raltarix/Story/Story: Finish Story")]
    public class FinishStory : AbstractAction
    {
        public override void OnStateEnter()
        {
            base.OnStateEnter();

            // The record must be a StoryRecord; any other type makes storyRecord null and the next
            // line throws.
            StoryRecord storyRecord = Runtime.Record as StoryRecord;
            LocalPlayer.Instance.FinishEpisode(storyRecord.EpisodeMetadata);
        }
    }
}
