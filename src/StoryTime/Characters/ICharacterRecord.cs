/*
 * Defines a character record as a serialized unique object tied to one CharacterSettings asset.
 * The abstract record stores that link as a data-contract serialized asset reference and delegates
 * its localized name to the settings.
 */
using UnityEngine;
using elbeRo;
using elbeRo.Serialization;
using System.Runtime.Serialization;
using ASLocalize=elbeRo.Localization.Localizer;
using elbeRo.Database;
using System;
namespace StoryTime.Characters { 
  public interface ICharacterRecord: ISerializedUnique { 
    CharacterSettings Settings{get;}
    string GetLocalizedName();
  }

  [System.Serializable]
  [DataContract]
  public abstract class AbstractCharacterRecord:SerializedUnique, ICharacterRecord{
    [UnityEngine.SerializeField]
    [DataMember]
    private AssetRef<CharacterSettings> characterSettings;

    /// <summary>
    /// Excluded from data-contract output; only the characterSettings field is persisted.
    /// </summary>
    [IgnoreDataMember]
    public CharacterSettings Settings{
      get{
        // Converts the stored reference to the settings object on each access.
        return characterSettings;
      }
    }

    protected AbstractCharacterRecord(CharacterSettings characterSettings):base(){
      this.characterSettings = characterSettings;
    }

    public virtual string GetLocalizedName() {
      return Settings.GetLocalizedName();
    }
  }
} 
