/*
 * Achievements manager that reads its achievement list from the database, logs in at start when
 * configured, and reports percentage progress for achievements not yet unlocked. Each
 * authentication result is saved and decides whether the next start logs in automatically.
 * TrackAchievement writes event progress once and then rechecks every achievement that listens to
 * that event.
 */
using elbeRo.Platform;
using elbeRo.Platform.Social.Achievements;
using UnityEngine;

namespace GarneNia.Platform.Social
{
    [AddComponentMenu("Raltarix/Platform/Social/Social: AchievementsManager")]
    public class AchievementsManager : AbstractAchievementsManager<AchievementsManager>
    {
        public override IAchievement[] Achievements
        {
            get { return AchievementsDatabase.GetAchievements(); }
        }

        protected override void OnAwake()
        {
            base.OnAwake();

            OnAuthenticationFailed += HandleOnAuthenticationFailedEvent;
            OnAuthenticated += HandleOnAuthenticatedEvent;
        }
        protected override void OnStart()
        {
            var logInAutomatically = LoginOnAwake;
            // The stored flag defaults to LoginOnAwake. Login happens if either value is true, so
            // a previous successful authentication triggers login even when LoginOnAwake is off.
            logInAutomatically = PlayerPrefsManager.GetBool("GooglePlay.LogInAutomatically", LoginOnAwake);

            if (LoginOnAwake || logInAutomatically)
            {
                Login();
            }
        }
        public void Login()
        {
            // The callback ignores success, so pending and full checks run whether or not
            // initialization succeeded.
            Initialize((success) =>
             {
                 CheckPendingAchievements();
                 // The sweep after login reports with notify off.
                 CheckAllAchievements(false);
             });
        }
        private void HandleOnAuthenticationFailedEvent()
        {
            AuthenticationComplete(false);
        }
        private void HandleOnAuthenticatedEvent()
        {
            AuthenticationComplete(true);
        }
        private void AuthenticationComplete(bool authenticated)
        {
            // Saving false after a failed authentication stops automatic login on later starts
            // unless LoginOnAwake is set.
            PlayerPrefsManager.SetBool("GooglePlay.LogInAutomatically", authenticated);
            Debug.Log($"GPG authentication: {(authenticated ? "success" : "failed")}");
        }
        public override void CheckAllAchievements(bool notify = true)
        {
            AchievementsDatabase.ForEachAchievement((achievement) =>
            {
                CheckAchievement(achievement, notify);
            });
        }
        /// <summary>
        /// Unlocked achievements are skipped. Locked ones are reported with their current
        /// percentage, even when it is 0.
        /// </summary>
        private static void CheckAchievement(AchievementSettings achievement, bool notify)
        {
            var progress = achievement.PercentageCompleted;

            if (!Instance.HasUnlockedAchievement(achievement.AchievementsId))
            {
                Debug.Log(string.Format("Check Progress: {0} - {1}% ({2} / {3})", achievement.AchievementsId, progress, achievement.Progress, achievement.TargetValue));
                Instance.ReportAchievement(achievement.AchievementsId, progress, notify);
            }
        }
        /// <summary>
        /// Adds progress once to the stored progress shared by every achievement listening on eventName;
        /// the sum is clamped at the largest TargetValue.
        /// </summary>
        public static void TrackAchievement(string eventName, float progress, bool notify = true)
        {
            // Progress is written through the achievement with the largest target, so the clamp
            // uses the biggest limit. With targets 10 and 50, stored 8 plus 5 keeps 13. The
            // 10-target achievement then reads 100%, and the 50-target one reads 26%. On equal
            // targets, the first one found is kept.
            AchievementSettings largest = null;
            AchievementsDatabase.ForEachAchievement((achievement) =>
            {
                if (achievement.EventName == eventName && (largest == null || achievement.TargetValue > largest.TargetValue))
                {
                    largest = achievement;
                }
            });
            if (largest == null)
            {
                return;
            }
            // Unknown event names return above without writing anything.
            largest.Progress += progress;
            // Every achievement on this event is rechecked against the shared stored value.
            AchievementsDatabase.ForEachAchievement((achievement) =>
            {
                if (achievement.EventName == eventName)
                {
                    CheckAchievement(achievement, notify);
                }
            });
        }
    }
}
