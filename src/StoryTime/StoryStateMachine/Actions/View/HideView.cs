/*
 * View action that closes the runtime's current view on state entry and does nothing when there is
 * none.
 */
using elbeRo.Attributes;
using elbeRo.Graphs;
using UnityEngine;
using UnityEngine.Serialization;
namespace StoryTime.StoryStateMachine.Actions.View {
  [AddComponentMenu("StoryTime/View/Hide View")]
  public sealed class HideView:AbstractViewAction{
    public override void OnStateEnter(){
      base.OnStateEnter();
      if (Runtime.View != null){
        Runtime.View.Close();
      }
    }
  }
} 
