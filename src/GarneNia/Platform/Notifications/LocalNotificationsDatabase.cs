/*
 * Gives static access to the LocalNotificationSettings assets through RuntimeDatabaseManager, by
 * count and by index. LocalNotificationsDatabaseAsset is the serializable asset type tied to this
 * database.
 */
using AssetSystem.Assets;
using AssetSystem.Database;
using elbeRo.Database;

namespace GarneNia.Platform.Notifications
{
    public sealed class LocalNotificationsDatabase : AbstractGenericObjectDatabaseReference<LocalNotificationSettings, LocalNotificationsDatabase, LocalNotificationsDatabaseAsset>
    {
        public static int GetNumNotifications()
        {
            return RuntimeDatabaseManager.GetAssetCount<LocalNotificationSettings>();
        }

        public static LocalNotificationSettings GetNotificationAt(int index)
        {
            // The index must lie between 0 and GetNumNotifications() - 1.
            return RuntimeDatabaseManager.GetAssetAt<LocalNotificationSettings>(index);
        }
    }

    [System.Serializable]
    public class LocalNotificationsDatabaseAsset : AbstractAsset<LocalNotificationsDatabase>
    {
    }
}
