/*
 * Wraps Play Games behind ISocialManager. Authenticate signs in and, on success, loads the
 * platform's achievement list. ReportAchievementProgress reloads that list after each accepted
 * report. The cached achievements array is replaced whole by each load, so GetAchievement and
 * IsAchievementCompleted answer from the last load and give null or false until one has arrived.
 * Subclasses supply the public Initialize and ResetAchievements, and can call the protected
 * Initialize to store the achievements manager and settings.
 */
using System;
using elbeRo.Platform.Social.Achievements;
using GooglePlayGames;
using UnityEngine;

namespace elbeRo.Platform.Social
{
	/// <summary>
	/// Signs the player in to Play Games, reports achievement progress and scores there and shows its
	/// screens; the achievements the platform holds are loaded after sign-in and after each report.
	/// </summary>
	public abstract class AbstractSocialPlatformManager : ISocialManager
	{
		protected enum State
		{
			NotAuthenticated,
			Authenticating,
			Authenticated,
			Failed
		}

		/// <summary>
		/// Set only by Authenticate; IsUserAuthenticated asks the platform instead of reading this.
		/// </summary>
		protected State authenticationState = State.NotAuthenticated;
		protected IAchievementsManager achievementsManager;
		protected SocialSettings settings;
		/// <summary>
		/// Starts as an empty array rather than null, so Array.Find in GetAchievement works before
		/// the first load.
		/// </summary>
		private UnityEngine.SocialPlatforms.IAchievement[] achievements = new UnityEngine.SocialPlatforms.IAchievement[0];

		public event Action OnAuthenticated;
		public event Action OnAuthenticationFailed;
		public event Action OnAchievementsLoaded;
		public event Action<string> OnAchievementReported;

		/// <summary>
		/// Read from the platform, so a sign-out made there directly shows here.
		/// </summary>
		public bool IsUserAuthenticated
		{
			get { return PlayGamesPlatform.Instance.IsAuthenticated(); }
		}

		/// <summary>
		/// Play Games shows its own popup when an achievement unlocks.
		/// </summary>
		public bool ShowDefaultAchievementPopup
		{
			get { return true; }
		}

		public bool HasDefaultAchievementsBanner
		{
			get { return true; }
		}

		public UnityEngine.SocialPlatforms.IAchievement[] Achievements
		{
			get { return achievements; }
		}

		protected void Initialize(IAchievementsManager manager, SocialSettings settings)
		{
			achievementsManager = manager;
			this.settings = settings;
		}

		public abstract void Initialize(IAchievementsManager manager, SocialSettings settings, Action<bool> onSuccess);

		public abstract void ResetAchievements();

		public void Authenticate(Action<bool> onSuccess)
		{
			authenticationState = State.Authenticating;
			PlayGamesPlatform.Instance.Authenticate(success =>
			{
				// The achievement list is requested before the handlers run, but it comes back
				// through a callback, so it may not be there yet when OnAuthenticated fires;
				// OnAchievementsLoaded tells when it is.
				authenticationState = success ? State.Authenticated : State.Failed;
				if (success)
				{
					LoadAchievements();
				}

				Action handler = success ? OnAuthenticated : OnAuthenticationFailed;
				handler?.Invoke();
				onSuccess?.Invoke(success);
			});
		}

		public bool IsAchievementCompleted(string achievementId)
		{
			UnityEngine.SocialPlatforms.IAchievement achievement = GetAchievement(achievementId);
			return achievement != null && achievement.completed;
		}

		public void ReportAchievementProgress(string achievementId, float progressCompleted, bool notify, Action<bool, string, float, bool> onReported)
		{
			PlayGamesPlatform.Instance.ReportProgress(achievementId, progressCompleted, success =>
			{
				// Reloading after a successful report lets IsAchievementCompleted see the new
				// completed state; onReported always runs and gets back the id, progress and
				// notify flag it was called with.
				if (success)
				{
					LoadAchievements();
					OnAchievementReported?.Invoke(achievementId);
				}

				onReported?.Invoke(success, achievementId, progressCompleted, notify);
			});
		}

		public void ReportScore(long score, string leaderboardID, Action<bool> onSuccess = null)
		{
			PlayGamesPlatform.Instance.ReportScore(score, leaderboardID, onSuccess);
		}

		public UnityEngine.SocialPlatforms.IAchievement GetAchievement(string achievementId)
		{
			// Null when the id is not in the last loaded list, for example before sign-in has
			// finished loading it.
			return Array.Find(achievements, achievement => achievement.id == achievementId);
		}

		public void ShowDefaultAchievementUI()
		{
			PlayGamesPlatform.Instance.ShowAchievementsUI();
		}

		public void ShowDefaultLeaderboardUI()
		{
			PlayGamesPlatform.Instance.ShowLeaderboardUI();
		}

		public void ShowDefaultChallengesUI()
		{
			Debug.Log("Social: challenges UI");
		}

		public void Dispose()
		{
			// Drops every subscriber; platform callbacks still pending can run afterwards but
			// raise nothing.
			OnAuthenticated = null;
			OnAuthenticationFailed = null;
			OnAchievementsLoaded = null;
			OnAchievementReported = null;
		}

		private void LoadAchievements()
		{
			PlayGamesPlatform.Instance.LoadAchievements(loaded =>
			{
				achievements = loaded;
				OnAchievementsLoaded?.Invoke();
			});
		}
	}
}
