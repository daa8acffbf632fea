using System;
using System.Collections.Generic;
using elbeRo.EventSystems;
using elbeRo.EventSystems.Events;
using elbeRo.Singleton;
using UnityEngine;

namespace elbeRo.Platform.Social.Achievements
{
	/// <summary>
	/// Keeps the game's achievements in step with the platform's social service (Play Games on
	/// Android): signs in, reports progress and holds back the reports that could not be sent.
	/// </summary>
	public abstract class AbstractAchievementsManager<T> : MonoBehaviourSingleton<T>, IAchievementsManager
		where T : MonoBehaviour, ISingleton
	{
		[SerializeField]
		private bool loginOnAwake = true;
		[SerializeField]
		private SocialSettings socialSettings = null;

		private ISocialManager socialManager;
		/// <summary>
		/// The percentage of each report not yet sent, by achievement id.
		/// </summary>
		private readonly Dictionary<string, float> pendingReports = new Dictionary<string, float>();

		public event Action OnAuthenticated;
		public event Action OnAuthenticationFailed;

		public abstract IAchievement[] Achievements
		{
			get;
		}

		public bool LoginOnAwake
		{
			get { return loginOnAwake; }
		}

		public bool IsAuthenticated
		{
			get { return socialManager != null && socialManager.IsUserAuthenticated; }
		}

		protected override void OnAwake()
		{
			base.OnAwake();

			// Only Android has a social platform manager.
			if (Application.platform == RuntimePlatform.Android)
			{
				socialManager = new GPGSSocialPlatformManager();
			}
		}

		protected override void OnShutdown()
		{
			base.OnShutdown();

			socialManager?.Dispose();
		}

		/// <summary>
		/// Starts the platform's service and signs in; onComplete gets whether the player is signed in.
		/// </summary>
		public void Initialize(Action<bool> onComplete)
		{
			if (socialManager == null)
			{
				AuthenticationComplete(false, onComplete);
				return;
			}

			socialManager.Initialize(this, socialSettings, success => AuthenticationComplete(success, onComplete));
		}

		/// <summary>
		/// Signs in; once signed in, sends the reports held back while signed out.
		/// </summary>
		public void Authenticate(Action<bool> onComplete)
		{
			if (socialManager == null)
			{
				AuthenticationComplete(false, onComplete);
				return;
			}

			socialManager.Authenticate(success =>
			{
				if (success)
				{
					CheckPendingAchievements();
				}

				AuthenticationComplete(success, onComplete);
			});
		}

		/// <summary>
		/// Shows the platform's achievements screen; when signed out, signs in first if authenticate is set.
		/// </summary>
		public void ShowDefaultAchievementsOverlay(bool authenticate)
		{
			if (IsAuthenticated)
			{
				socialManager.ShowDefaultAchievementUI();
			}
			else if (authenticate)
			{
				Authenticate(success =>
				{
					if (success)
					{
						socialManager.ShowDefaultAchievementUI();
					}
				});
			}
		}

		/// <summary>
		/// Sends again the reports that could not be sent.
		/// </summary>
		public void CheckPendingAchievements()
		{
			foreach (KeyValuePair<string, float> report in new List<KeyValuePair<string, float>>(pendingReports))
			{
				ReportAchievement(report.Key, report.Value, false);
			}
		}

		/// <summary>
		/// Reports the progress of every achievement.
		/// </summary>
		public abstract void CheckAllAchievements(bool notify = true);

		public bool HasUnlockedAchievement(string achievementId)
		{
			IAchievement achievement = GetAchievement(a => a.AchievementsId == achievementId);
			return achievement != null && socialManager != null && socialManager.IsAchievementCompleted(achievement.AchievementsReportId);
		}

		public IAchievement GetAchievement(Predicate<IAchievement> predicate)
		{
			return Array.Find(Achievements, achievement => achievement != null && predicate(achievement));
		}

		/// <summary>
		/// Reports percentCompleted (0 to 100) under the achievement's report id; while signed out, or
		/// when the report fails, it is kept pending. A report sent raises AchievementEvent, completed
		/// when it took the achievement to 100.
		/// </summary>
		public void ReportAchievement(string id, float percentCompleted, bool displayNotification = true)
		{
			IAchievement achievement = GetAchievement(a => a.AchievementsId == id);
			if (achievement == null)
			{
				Debug.LogWarning("Achievements: unknown achievement " + id);
				return;
			}

			achievement.IsReportPending = true;
			pendingReports[id] = percentCompleted;
			if (!IsAuthenticated)
			{
				return;
			}

			bool completes = percentCompleted >= 100f && !socialManager.IsAchievementCompleted(achievement.AchievementsReportId);
			socialManager.ReportAchievementProgress(achievement.AchievementsReportId, percentCompleted, displayNotification, (success, reportId, progress, notify) =>
			{
				if (success && pendingReports.TryGetValue(id, out float pending) && pending == percentCompleted)
				{
					pendingReports.Remove(id);
					achievement.IsReportPending = false;
				}

				if (success)
				{
					EventSystem.Instance.SendEvent<AchievementEvent>(e =>
					{
						e.AchievementId = id;
						e.Completed = completes;
					});
				}
			});
		}

		private void AuthenticationComplete(bool authenticated, Action<bool> onComplete)
		{
			Action handler = authenticated ? OnAuthenticated : OnAuthenticationFailed;
			handler?.Invoke();
			onComplete?.Invoke(authenticated);
		}
	}
}
