using elbeRo.Attributes;
using elbeRo.Graphs;
using System;
using System.Diagnostics;
using UnityEngine;
namespace StoryTime.StoryStateMachine.Actions.View { 
  /// <summary>
  /// Switch the view to the first available view instance matching the given Type.
  /// </summary>
  [AddComponentMenu("StoryTime/View/View: Switch View")]
  public sealed class SwitchView: AbstractViewAction {
    [SerializeField]
    [elbeRo.Attributes.WindowField(typeof(IStoryRuntimeView))]
    private String storyViewName;

    public override void OnStateEnter(){
      base.OnStateEnter();
        // The story pauses before the switch and resumes only from the callback, so it stays
        // paused until the switch completes.
        Runtime.Pause();
        
        StoryUtility.SwitchView(Runtime
          , storyViewName
          , () => {
            Runtime.Continue();
          }
        );
    }
  }  
} 
