/*
 * Runtime database of character records, with a lookup that finds the record belonging to a given
 * settings asset. TryGetByCharacterSettings scans every record in enumeration order and returns
 * the first whose Settings equals the argument. Records whose settings no longer resolve are
 * reported as errors and skipped, so one broken record does not stop the search.
 */
using elbeRo.Database;
using System.Diagnostics;
using UnityEngine;
using System.Runtime.Serialization;
using System.Runtime.CompilerServices;
using System;
namespace StoryTime.Characters{
  public interface ICharacterRuntimeDatabase<T>:IRuntimeDatabase<T> where T:ICharacterRecord{
    bool TryGetByCharacterSettings(CharacterSettings characterSettings, out ICharacterRecord characterSettingsRecord);
  }

  [System.Serializable]
  [DataContract]
  public class CharacterRuntimeDatabase:AbstractCharacterRuntimeDatabase<ICharacterRecord>{
  }

  [System.Serializable]
  [DataContract]
  public abstract class AbstractCharacterRuntimeDatabase<T>:RuntimeDatabase<T>, ICharacterRuntimeDatabase<T> where T:ICharacterRecord{

    public AbstractCharacterRuntimeDatabase(AbstractCharacterRuntimeDatabase<T> rhs):base(rhs){
      
    }

    public AbstractCharacterRuntimeDatabase():base(){
      
    }

    /// <summary>
    /// Example: with records A (missing settings), B (settings X) and C, a query for X logs one
    /// error for A and returns B without checking C.
    /// </summary>
    public bool TryGetByCharacterSettings(CharacterSettings characterSetting, out ICharacterRecord characterSettingsRecord){
      // Cleared first so callers get null whenever false is returned.
      characterSettingsRecord = null;
      foreach (T record in this){
        if (record.Settings){
          if (record.Settings == characterSetting){
            characterSettingsRecord = record;
            return true;
          }
        }else{
          UnityEngine.Debug.LogError("There is an character inside the character runtime database that does not map to an asset.");
        }
      }

      return false;
    }
  }
} 
