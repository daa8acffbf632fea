/*
 * Data asset that describes one achievement: platform ids, image, localized title and description,
 * the event it listens to, and its target value. Progress and the report-pending flag are not
 * serialized. They are kept in player prefs keyed by event name, so achievements with the same
 * event name share one stored progress value. Reset clears both.
 */
using UnityEngine;
using elbeRo.Database;
using elbeRo.AssetVerifier.Attributes;
using elbeRo.Attributes;
using elbeRo.Platform;
using elbeRo.Platform.Social.Achievements;

namespace GarneNia.Platform.Social
{
    public sealed class AchievementSettings : IdAsset, IAchievement
    {
        [SerializeField]
        [Header("Ids")]
        private string gameCenterId = string.Empty;
        [SerializeField]
        private string gameCircleId = string.Empty;
        [SerializeField]
        private string gameServicesId = string.Empty;
        [SerializeField]
        private string debugGameServicesId = string.Empty;

        [SerializeField]
        [Preview(typeof(Sprite))]
        [Header("Visuals")]
        private Sprite image = null;
        [SerializeField]
        [VerifyLocalizationAvailable]
        [LocalizedString]
        [HideInInspector]
        private string title = string.Empty;
        [SerializeField]
        [VerifyLocalizationAvailable]
        [LocalizedString]
        [HideInInspector]
        private string description = string.Empty;

        [SerializeField]
        [VerifyNotNullOrEmpty]
        private string eventName = string.Empty;
        [SerializeField]
        private float targetValue = 0;

        public string Title { get { return title; } }
        public string Description { get { return description; } }
        public Sprite Image { get { return image; } }
        /// <summary>
        /// The id used for unlock checks and reports is the asset's name, not any of the platform
        /// id fields above.
        /// </summary>
        public string AchievementsId { get { return name; } }
        public string AchievementsReportId { get { return gameServicesId; } }
        public string EventName { get { return eventName; } }
        public float TargetValue { get { return targetValue; } }
        public float Progress
        {
            get { return PlayerPrefsManager.GetFloat("Achievements.Progress." + EventName, 0f); }
            // Clamped to this asset's own target. With a target of 50, writing 70 stores 50.
            // Because the key is shared by event name, the clamp depends on which achievement does
            // the write.
            set { PlayerPrefsManager.SetFloat("Achievements.Progress." + EventName, Mathf.Clamp(value, 0.0f, TargetValue)); }
        }
        /// <summary>
        /// Progress 30 against a target of 120 gives 25. Progress above the target is capped at
        /// 100, and a target of 0 returns 0 rather than dividing by zero.
        /// </summary>
        public float PercentageCompleted { get { return TargetValue > 0 ? Mathf.Clamp01(Progress / TargetValue) * 100 : 0; } }
        public bool IsReportPending
        {
            get { return PlayerPrefsManager.GetBool("Achievements.ReportPending." + EventName, false); }
            set { PlayerPrefsManager.SetBool("Achievements.ReportPending." + EventName, value); }
        }

        public void Reset()
        {
            Progress = 0;
            IsReportPending = false;
        }
    }
}
