/*
 * Database of AchievementSettings assets with static helpers to visit or collect them. Both
 * helpers look up the registered database and follow its reference when UseReference is set. The
 * visitor does nothing when the lookup fails or the resolved database is missing, and the
 * collector then returns an empty array.
 */
using AssetSystem.Assets;
using AssetSystem.Database;
using elbeRo.Database;
using elbeRo.Platform.Social.Achievements;

namespace GarneNia.Platform.Social
{
    #region Database
    public sealed class AchievementsDatabase : AbstractGenericObjectDatabaseReference<AchievementSettings, AchievementsDatabase, AchievementsDatabaseAsset>
    {
        public delegate void AchievementDelegate(AchievementSettings achievement);

        public static void ForEachAchievement(AchievementDelegate callback)
        {
            if (RuntimeDatabaseManager.TryGetDatabase(out AbstractGenericObjectDatabase<AchievementSettings> database))
            {
                var achievementDatabase = (AchievementsDatabase)database;
                // With UseReference set, the referenced database replaces the registered one. If
                // the reference resolves to nothing, the Unity truthiness check below fails.
                achievementDatabase = achievementDatabase.UseReference ? achievementDatabase.reference.GetAsset<AchievementsDatabase>() : achievementDatabase;

                if (achievementDatabase)
                {
                    var achievements = achievementDatabase.GetAssetCount();

                    for (int i = 0; i < achievements; i++)
                    {
                        var achievement = achievementDatabase.GetAssetAt(i) as AchievementSettings;

                        // Entries that are not AchievementSettings, and a null callback, are
                        // skipped silently.
                        if (achievement && callback != null)
                        {
                            callback(achievement);
                        }
                    }
                }
            }
        }
        public static IAchievement[] GetAchievements()
        {
            if (RuntimeDatabaseManager.TryGetDatabase(out AbstractGenericObjectDatabase<AchievementSettings> database))
            {
                var achievementDatabase = (AchievementsDatabase)database;
                achievementDatabase = achievementDatabase.UseReference ? achievementDatabase.reference.GetAsset<AchievementsDatabase>() : achievementDatabase;

                if (achievementDatabase)
                {
                    // Sized to the asset count. Any entry that is not an AchievementSettings stays
                    // null in the array, because the cast yields null.
                    var achievements = new IAchievement[achievementDatabase.GetAssetCount()];

                    for (int i = 0; i < achievements.Length; i++)
                    {
                        achievements[i] = achievementDatabase.GetAssetAt(i) as AchievementSettings;
                    }

                    return achievements;
                }
            }

            // Returns an empty array instead of null, so callers can iterate without a null check.
            return new IAchievement[] { };
        }
    }
    #endregion

    #region Asset
    /// <summary>
    /// Serializable reference type passed as the asset parameter of the database base class.
    /// </summary>
    [System.Serializable]
    public class AchievementsDatabaseAsset : AbstractAsset<AchievementsDatabase>
    {

    }
    #endregion
}
