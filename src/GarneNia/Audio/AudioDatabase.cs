using System;
using AssetSystem.Assets;
using AssetSystem.Database;
using elbeRo.AssetVerifier.Attributes;
using UnityEngine;

namespace GarneNia.Audio
{
    /// <summary>
    /// This is essentially a wrapper class to complete the Inheritance chain anyway.
    /// There is not much more here. But this file could later be used to add other
    /// behaviour to the database.
    /// </summary>
    public class AudioDatabase : AbstractGenericObjectDatabaseReference<AudioSettings, AudioDatabase, AudioDatabaseAsset>
    {
    }

    /// <summary>
    /// This is necessary to have a custom type of assets containers that can
    /// be checked at compile time by the Unity editor and the AssetManager,
    /// because as it is a custom type it is not possible to create an instance
    /// of AssetContainer<AudioSetting> and such.
    /// 
    /// So this has to be done to get around that problem until Unity supports
    /// generics for MonoBehaviour or ScriptableObjects in the next version.
    /// </summary>
    [Serializable]
    public class AudioDatabaseAsset : AbstractAsset<AudioDatabase>
    {}
}
