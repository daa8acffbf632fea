/*
 * Transition base that finds its story through the destination's parent and the runtime through
 * that story's root controller.
 */
using elbeRo.StateMachine;
using elbeRo.StateMachine.Conditions;
using UnityEngine;
using elbeRo.Graphs;

namespace StoryTime.StoryStateMachine {
  public abstract class AbstractStoryTransition: SerializedTransition, IStoryTransition { 
    public IStory ParentStory{
      get{
        return Destination.Parent as IStory;
      }
    }

    public IStoryRuntime Runtime{
      get{
        // Either cast gives null if the controller or runtime has another type.
        return (ParentStory.Root.Controller as IStoryController).Runtime as StoryRuntime;
      }
    }
  }
} 
