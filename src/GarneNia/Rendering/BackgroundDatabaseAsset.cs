using System;
using AssetSystem.Assets;

namespace GarneNia.Rendering {
    /// <summary>
    /// The asset that houses the background database.
    /// </summary>
    [Serializable]
    public class BackgroundDatabaseAsset : AbstractAsset<BackgroundDatabase> {

    }
}
