/*
 * Action that closes the runtime's current view on state entry, if there is one.
 */
using UnityEngine;
using elbeRo.Graphs;

namespace StoryTime.StoryStateMachine.Actions.View {
  [AddComponentMenu("StoryTime/View/Close Story View")]
  public sealed class CloseStoryView : AbstractAction {
    public override void OnStateEnter(){
      base.OnStateEnter();
      if (Runtime.View != null){
        Runtime.View.Close();
      }
    }
  }
}
