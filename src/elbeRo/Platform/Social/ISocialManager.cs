/*
 * Wraps a social platform service. Initialize takes an achievements manager, settings and a
 * success callback, and Authenticate signs in; results arrive through bool callbacks and through
 * the authentication, achievements-loaded and achievement-reported events. It also reports
 * achievement progress and scores, resets achievements and opens the platform's default
 * achievement, leaderboard and challenge screens.
 */
using System;
using UnityEngine.SocialPlatforms;
using UnityEngine;
using elbeRo.Platform.Social.Achievements;


namespace elbeRo.Platform.Social
{
	public interface ISocialManager : IDisposable
	{
		event Action OnAuthenticated;
		event Action OnAuthenticationFailed;
		event Action OnAchievementsLoaded;
		event Action<string> OnAchievementReported;

		bool IsUserAuthenticated
		{
			get;
		}
		bool ShowDefaultAchievementPopup
		{
			get;
		}
		bool HasDefaultAchievementsBanner
		{
			get;
		}
		/// <summary>
		/// Written out in full because the using of elbeRo.Platform.Social.Achievements brings in
		/// another IAchievement, which would otherwise make the name ambiguous.
		/// </summary>
		UnityEngine.SocialPlatforms.IAchievement[] Achievements
		{
			get;
		}
		void Initialize(IAchievementsManager manager, SocialSettings settings, Action<bool> onSuccess);
		void Authenticate (Action<bool> onSuccess);
		void ResetAchievements ();
		bool IsAchievementCompleted(string achievementId);
		void ReportAchievementProgress (string achievementId, float progressCompleted, bool notify, Action<bool, string, float,bool> onReported);
		/// <summary>
		/// onSuccess defaults to null, so a score can be sent without a callback.
		/// </summary>
		void ReportScore (long score, string leaderboardID, Action<bool> onSuccess=null);
		UnityEngine.SocialPlatforms.IAchievement GetAchievement (string achievementId);
		void ShowDefaultAchievementUI ();
		void ShowDefaultLeaderboardUI();
		void ShowDefaultChallengesUI();
	}
}
