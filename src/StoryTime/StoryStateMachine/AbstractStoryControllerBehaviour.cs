/*
 * Hidden ScriptableObject base for story controller behaviours, holding a serialized,
 * inspector-hidden reference to their StoryController that verification requires to be set.
 */
using UnityEngine;
using elbeRo.AssetVerifier.Attributes;
using System.Diagnostics.CodeAnalysis;
using elbeRo.AssetVerifier;
namespace StoryTime.StoryStateMachine{
  public abstract class AbstractStoryControllerBehaviour:ScriptableObject, IStoryControllerBehaviour{
    [SerializeField]
    [HideInInspector]
    [VerifyNotNull]
    private StoryController storyController;

    /// <summary>
    /// The story controller.
    /// </summary>
    public StoryController StoryController{
      get{ 
        return storyController; 
      }
    }

    protected virtual void OnEnable(){
      hideFlags = HideFlags.HideInHierarchy;      
    }
  }
}
