/*
 * Base for actions that act on one configured character. The action gets its runtime record
 * through CharacterManager.
 */
using UnityEngine;
using elbeRo.Attributes;
using StoryTime.StoryStateMachine.Nodes;
using StoryTime.Characters;
using elbeRo.Graphs;
using elbeRo.AssetVerifier.Attributes;
using ASLocalize = elbeRo.Localization.Localizer;
namespace StoryTime.StoryStateMachine.Actions.Character {
  public abstract class AbstractCharacterAction:AbstractAction {
    [SerializeField]
    private CharacterSettings character;

    public CharacterSettings Character{
      get{
        return character;
      }
    }

    protected ICharacterRecord GetCharacterRecord(){
        // Unique characters reuse their existing record; for non-unique ones each call makes a new
        // record.
        return CharacterManager.LoadOrCreate(character);
    }
  }

  public abstract class AbstractCharacterStoryAction:AbstractCharacterAction{
  }
} 
