/*
 * Base for view actions with a serialized tag that subclasses read.
 */
using elbeRo.Attributes;
using UnityEngine;
using StoryTime.StoryStateMachine.Nodes;
namespace StoryTime.StoryStateMachine.Actions.View {
  public abstract class AbstractViewAction:AbstractAction{
    [SerializeField]
    private string tag;

    protected string Tag{
      get{ 
        return tag; 
      }
    }
  }
} 
