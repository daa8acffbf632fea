/*
 * Holds the achievement list, answers whether an id is unlocked, finds one by predicate, and
 * reports progress by id as a percentage; displayNotification defaults to true.
 */
using System;


namespace elbeRo.Platform.Social.Achievements
{
	public interface IAchievementsManager
	{
		IAchievement[] Achievements
		{
			get;
		}
		bool HasUnlockedAchievement(string achievementId);
		IAchievement GetAchievement (Predicate<IAchievement> predicate);
		void ReportAchievement (string id, float percentCompleted, bool displayNotification = true);
	}
}
