using AssetSystem.Database;

namespace GarneNia.Rendering {
    /// <summary>
    /// A database that contains references to background settings.
    /// </summary>
    public sealed class BackgroundDatabase : AbstractGenericObjectDatabaseReference<BackgroundSettings, BackgroundDatabase, BackgroundDatabaseAsset> {

    }
}
