/*
 * Base for story actions that walks from the owning story node up to the root story and its
 * controller's runtime. The chain is re-resolved on every access.
 */
using elbeRo.Database;
using elbeRo.StateMachine;
using elbeRo.StateMachine.Conditions;
using StoryTime.Characters;
using StoryTime.StoryStateMachine.Nodes;
using UnityEngine;
using elbeRo.AssetVerifier.Attributes;
namespace StoryTime.StoryStateMachine.Actions { 
  public abstract class AbstractAction: SerializedAction, IStoryAction {
    public StoryTime.StoryStateMachine.Nodes.IStoryNode ParentStoryNode{
      get{
        // Throws InvalidCastException when the parent is not an IStoryNode.
        return (StoryTime.StoryStateMachine.Nodes.IStoryNode)parent;
      }
    }

    public IStory RootStory{
      get{
        // Takes the root of the node's parent graph and casts it hard to IStory.
        return (IStory)ParentStoryNode.Parent.Root;
      }
    }

    public IStoryRuntime Runtime{
      get{
        // The soft casts yield null when the controller is not an IStoryController.
        return (RootStory.Controller as IStoryController).Runtime as IStoryRuntime;
      }
    }
  }
} 
