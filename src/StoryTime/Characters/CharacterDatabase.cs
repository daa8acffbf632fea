/*
 * Declares the typed database reference for CharacterSettings and the serializable asset class
 * that wraps a CharacterDatabase.
 */
using UnityEngine;
using elbeRo.Database;
using elbeRo.AssetVerifier.Attributes;
using elbeRo.AssetVerifier;
using AssetSystem.Database;
namespace StoryTime.Characters {
  public sealed class CharacterDatabase: AbstractGenericObjectDatabaseReference<CharacterSettings, CharacterDatabase, CharacterDatabaseAsset>{ }

  [System.Serializable]
  public class CharacterDatabaseAsset: AssetSystem.Assets.AbstractAsset<CharacterDatabase>{}
}   
