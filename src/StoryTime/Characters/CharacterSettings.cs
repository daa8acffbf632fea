/*
 * Asset holding one character's configuration: name key, gender, sprites, UI offsets, a uniqueness
 * flag and an owned list of behaviour objects. Behaviours are added, looked up by index or type,
 * and removed through the methods below. Every lookup checks entries with Unity's object truth
 * test, so null or destroyed behaviours are skipped rather than returned. The list is created in
 * OnEnable when deserialization left it null, and the behaviour methods rely on that having
 * happened.
 */
using UnityEngine;
using elbeRo.Database;
using System.Collections.Generic;
using System;
using ASLocalize = elbeRo.Localization.Localizer;
using elbeRo.AssetVerifier.Attributes;
using elbeRo.AssetVerifier;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

namespace StoryTime.Characters {
  public sealed class CharacterSettings: IdAsset {
    [SerializeField]
    [VerifyNotNullOrEmpty]
    private string characterName;

    /// <summary>
    /// Read by CharacterManager.LoadOrCreate: when true an existing record for these settings is
    /// reused, otherwise each call creates a new record.
    /// </summary>
    [SerializeField]
    private bool unique = true;

    [SerializeField]
    private bool isSchrode = false;

    [SerializeField]
    private Gender gender = Gender.Female;

    [SerializeField]
    private CharacterSettingsUIPreferences _uiPreferences;

    public bool Unique{
      get{
        return unique;
      }
    }

    public CharacterSettingsUIPreferences UiPreferences{
      get{
        return _uiPreferences;
      }
    }

    [SerializeField]
    [elbeRo.Attributes.Preview]
    private Sprite image;

    [SerializeField]
    [elbeRo.Attributes.Preview]
    private Sprite portraitImage;

    /// <summary>
    /// Kept in insertion order; type lookups return the first match in this order.
    /// </summary>
    [SerializeField]
    [HideInInspector]
    private List<AbstractCharacterBehaviour> behaviours;

    public bool IsSchrode{
      get{
        return isSchrode;
      }

      set{
        isSchrode = value;
      }
    }

    public bool AppearsAtBackOfCharacterBar{
      get{
        return _uiPreferences.appearsAtBackOfCharacterBar;
      }
    }

    public Sprite Image{
      get{
        return image;
      }
    }

    public Gender Gender{
      get{
        return gender;
      }
    }

    /// <summary>
    /// The character's name.  This is the translation key.
    /// </summary>
    public string CharacterName{
      get{ 
        return characterName; 
      }

      set{
        characterName = value;
      }
    }

    public Sprite PortraitImage{
      get{
        return portraitImage;
      }

      set{
        portraitImage = value;
      }
    }

    /// <summary>
    /// Guarantees a non-null list, so Add and Count below do not fail on a fresh asset.
    /// </summary>
    private void OnEnable(){
      if (behaviours == null){
        behaviours = new List<AbstractCharacterBehaviour>();
      }
    }

    public string GetLocalizedName(){
      return ASLocalize.Get(characterName);
    }

    public void AddBehaviour(AbstractCharacterBehaviour behaviour){
      behaviours.Add(behaviour);
    }

    public AbstractCharacterBehaviour GetBehaviourAt(int index){
      // Out-of-range indices give null instead of throwing, e.g. index 3 with three behaviours
      // returns null.
      return 0 <= index && index < behaviours.Count ? behaviours[index] : null;
    }

    /// <summary>
    /// Matches subclasses too, so asking for a base type returns the first derived behaviour in the
    /// list.
    /// </summary>
    public T GetBehaviour<T>() where T:AbstractCharacterBehaviour{
      for (int i = 0, imax = behaviours.Count; i < imax; ++i) {
        AbstractCharacterBehaviour behaviour = behaviours[i];
        if (behaviour){
          if (typeof(T).IsAssignableFrom(behaviour.GetType())){
            return behaviour as T;
          }
        }
      }

      return null;
    }

    public AbstractCharacterBehaviour GetBehaviour(Type type){
      for (int i = 0, imax = behaviours.Count; i < imax; ++i) {
        AbstractCharacterBehaviour behaviour = behaviours[i];
        if (behaviour){
          if (type.IsAssignableFrom(behaviour.GetType())){
            return behaviour;
          }
        }
      }

      return null;
    }


    /// <summary>
    /// Appends to results without clearing it, so callers can gather several types into one list.
    /// </summary>
    public void GetBehaviours<T>(IList<T> results) where T:AbstractCharacterBehaviour{
      for (int i = 0, imax = behaviours.Count; i < imax; ++i) {
        AbstractCharacterBehaviour behaviour = behaviours[i];
        if (behaviour){
          if (behaviour is T){            
            results.Add(behaviour as T);
          }
        }
      }
    }

    public void GetBehaviours(IList<AbstractCharacterBehaviour> results, Type type){
      for (int i = 0, imax = behaviours.Count; i < imax; ++i) {
        AbstractCharacterBehaviour behaviour = behaviours[i];
        if (behaviour){
          if (type.IsAssignableFrom(behaviour.GetType())){
            results.Add(behaviour);
          }
        }
      }
    }

    /// <summary>
    /// Returns a new array, so changing it does not alter the stored list.
    /// </summary>
    public AbstractCharacterBehaviour[] GetBehaviours(){
      return behaviours.ToArray();
    }

    public int GetBehaviourCount(){
      return behaviours.Count;
    }

    /// <summary>
    /// Silently ignores out-of-range indices.
    /// </summary>
    public void RemoveBehaviourAt(int index){
      if (0 <= index && index < behaviours.Count){
        behaviours.RemoveAt(index);
      }
    }
  }

  [System.Serializable]
  public class CharacterSettingsAsset:AssetSystem.Assets.AbstractAsset<CharacterSettings>{}
} 

/// <summary>
/// Serializable display settings for a character in the character bar and text box.
/// </summary>
[Serializable]
public class CharacterSettingsUIPreferences{
  [SerializeField]
  public bool appearsAtBackOfCharacterBar;

  [SerializeField]
  public Vector2 textboxOffset;

  [SerializeField]
  public Vector2 characterBarOffset;
}
