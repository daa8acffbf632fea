using UnityEngine;
namespace StoryTime.Characters {
  public static class CharacterManager {
    public static ICharacterRecordFactory RecordFactory{ get; set
      ; }

    /// <summary>
    /// RecordFactory must be set before this is called. Unique characters reuse an existing record
    /// when one is found. Non-unique characters get a new record on every call.
    /// </summary>
    public static ICharacterRecord LoadOrCreate(CharacterSettings characterSettings) {
      if (characterSettings.Unique) {
        ICharacterRecord result = null;
        if (RecordFactory.TryGetByCharacterSettings(characterSettings, out result)) {
          return result;
        }
      }

      return RecordFactory.CreateCharacterRecord(characterSettings);
    }
    /// <summary>
    /// Asks the record factory for the character record matching the guid.
    /// </summary>
    /// <returns>The character record.</returns>
    /// <param name="guid">Guid.</param>
    public static ICharacterRecord FindCharacterRecord(string guid) {
      return RecordFactory.FindCharacterRecord(guid);
    }
  }
} 
