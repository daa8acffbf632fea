/*
 * Hidden ScriptableObject base for per-character behaviours, each pointing back to its
 * CharacterSettings. That link can be reassigned only in the editor outside play mode. OnEnable
 * keeps the object out of the hierarchy view.
 */
using UnityEngine;
namespace StoryTime.Characters {
  [elbeRo.Attributes.DisallowMultipleComponent(typeof(AbstractCharacterBehaviour))]
  public abstract class AbstractCharacterBehaviour:ScriptableObject{
    [SerializeField]
    [HideInInspector]
    private CharacterSettings characterSettings;

    public CharacterSettings CharacterSettings{
      get{
        return characterSettings;
      }

      set{
        // Rejects assignment in builds and during play, so the link is fixed at runtime.
        if (!Application.isEditor || Application.isPlaying){
          throw new elbeRo.Exceptions.EditorOnlyException();
        }
        characterSettings = value;
      }
    }

    protected virtual void OnEnable(){
      hideFlags = HideFlags.HideInHierarchy;
    }
  }
}
