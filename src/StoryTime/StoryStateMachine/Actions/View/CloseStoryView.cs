using elbeRo.Tools;
using UnityEngine;
using elbeRo.Editor;
using elbeRo.Graphs;
using StoryTime.StoryStateMachine.Actions.Common;

namespace StoryTime.StoryStateMachine.Actions.View {
  [AddComponentMenu("StoryTime/View/Close Story View")]
  public sealed class CloseStoryView : AbstractAction {
    public override void OnStateEnter(){
      base.OnStateEnter();
      // Closes the current view; does nothing when no view is open.
      if (Runtime.View != null){
        Runtime.View.Close();
      }
    }
  }
}
