/*
 * Action that stops the running story when its state is entered.
 */
using elbeRo.Graphs;
using UnityEngine;
using StoryTime.Player;

namespace StoryTime.StoryStateMachine.Actions.Story {  
  [AddComponentMenu("StoryTime/Story/Story: Exit")]
  public sealed class ExitStory : AbstractAction {
    public override void OnStateEnter() {
      // Base logic runs before the story is stopped.
      base.OnStateEnter();
      StoryRuntimeManager.StopStory(Runtime);
    }
  }
} 
