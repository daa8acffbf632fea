/*
 * Singleton that sets up Unity Ads, decides whether an ad may play, tracks the once-a-day ad and
 * follows a server-supplied wait-time reduction. OnStart initializes Advertisement from runtime
 * settings on supported platforms. While enabled, it listens for metadata events and takes the
 * reduction in minutes from the matching entry, keeping 60 otherwise. The static ShowUnityAd
 * overloads check the no-ads state and the play-type override, record a tracking event and show
 * the ad. The daily-ad date is kept in PlayerPrefs as ticks and compared by calendar day.
 */
using System;
using System.Linq;
using System.Text;
using elbeRo.EventSystems;
using elbeRo.Extensions;
using elbeRo.Platform;
using elbeRo.Singleton;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using GarneNia.Platform.BaaS.Requests;
using GarneNia.Platform.BaaS.Requests.Events;
using GarneNia.Platform.ChilliConnect;
using GarneNia.Platform.Tracking;
using UnityEngine.Analytics;
using SdkCore;
using ChilliConnect;



namespace GarneNia.Platform.Ads
{
    public class AdsManager : AutoCreatedMonoBehaviourSingleton<AdsManager>
    {
        public const string WatchAdTimeReductionMetadataKey = "WATCH_AD_TIME_REDUCTION";
        public const string TimeKey = "time";
        public const string LastWatchedDailyAdDateTimeKey = "LastWatchedDailyAdDateTime";

        /// <summary>
        /// The setter ignores its value, so HasNoAds reflects only the private flag and the no-ads
        /// purchase state.
        /// </summary>
        public static bool HasNoAds
        {
            get
            {
                return hasNoAds || ChilliConnectManager.HasPurchasedNoAds;
            }
            set
            {
            }
        }

        private static bool hasNoAds = false;

        public bool IsUnityAdsEnabled
        {
            get
            {
                // Only the exact string "true" enables ads; "True" or "1" reads as disabled.
                return RuntimePlayerSettings.Get("UnityAdsEnabled", "false") == "true";
            }
        }

        public int AdWaitTimeReductionInMinutes { get; private set; }

        public static DateTime LastWatchedDailyAdDateTime
        {
            get
            {
                long ticks = 0;
                // A missing or unparsable value leaves ticks at 0, which is year 1, so the daily
                // ad counts as available.
                long.TryParse(PlayerPrefs.GetString(LastWatchedDailyAdDateTimeKey, "0"), out ticks);
                DateTime date = new DateTime(ticks);

                // The time of day is dropped. For example, a stored 14:30 on some day becomes
                // midnight of that day.
                return new DateTime(date.Year, date.Month, date.Day);
            }
            set
            {
                // The full time is stored; the getter truncates it when reading.
                PlayerPrefs.SetString(LastWatchedDailyAdDateTimeKey, value.Ticks.ToString());
            }
        }

        /// <summary>
        /// True once at least a whole day has passed since midnight of the last watch day. For
        /// example, after a watch at 23:00 on day D, at 00:01 on day D+1 the difference is 24h01m,
        /// so Days is 1 and the ad is allowed.
        /// </summary>
        public static bool CanWatchDailyAd => (DateTime.Now - LastWatchedDailyAdDateTime).Days > 0;

        public AdsManager()
        {
            // The default of 60 minutes holds until a metadata event supplies another value.
            AdWaitTimeReductionInMinutes = 60;
        }

        protected override void OnStart()
        {
            base.OnStart();

            if (Advertisement.isSupported)
            {
                string gameId = RuntimePlayerSettings.Get("UnityAdsGameID", string.Empty);
                bool testMode = RuntimePlayerSettings.Get("UnityAdsTestMode", "false") == "true";
                Advertisement.Initialize(gameId, testMode);
            }
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            // Paired with the RemoveListener in OnDisable, so a disabled manager gets no metadata
            // updates and no subscription is added twice.
            EventSystem.Instance.AddListener<MetaDataReceivedEvent>(HandleMetaDataReceivedEvent);
        }

        protected void OnDisable()
        {
            EventSystem.Instance.RemoveListener<MetaDataReceivedEvent>(HandleMetaDataReceivedEvent);
        }

        private void HandleMetaDataReceivedEvent(MetaDataReceivedEvent events)
        {
            // When no entry has the reduction key, the previous value is kept.
            MetadataDefinition result = events.Response.Items.FirstOrDefault(x => x.Key == WatchAdTimeReductionMetadataKey);
            if (result != null)
            {
                MultiTypeDictionary dictionary = result.CustomData.AsDictionary();
                AdWaitTimeReductionInMinutes = dictionary.GetInt(TimeKey);
            }
        }

        public static void ShowUnityAd(string placement = null, AdPlayType force = AdPlayType.kPlayOnlyIfPlayerHasAds)
        {
            // An ad may play when the player has ads, or when the caller passes any play type
            // other than kPlayOnlyIfPlayerHasAds; with no ads and the default play type, nothing
            // happens.
            if ( HasNoAds == false || force != AdPlayType.kPlayOnlyIfPlayerHasAds)
            {
                if ( Advertisement.IsReady() )
                {
                    // The tracking event is recorded only when an ad is actually shown.
                    TrackingManager.AddAdWatchedEvent();
                    Advertisement.Show(placement);
                }
            }
        }

        public static void ShowUnityAd(Action<ShowResult> resultCallback, string placement = null, AdPlayType force = AdPlayType.kPlayOnlyIfPlayerHasAds)
        {
            if (HasNoAds == false || force != AdPlayType.kPlayOnlyIfPlayerHasAds)
            {
                if (Advertisement.IsReady())
                {
                    ShowOptions options = new ShowOptions();
                    options.resultCallback = resultCallback;

                    TrackingManager.AddAdWatchedEvent();
                    Advertisement.Show(placement, options);
                    return;
                }
            }

            // When no ad is shown, because of the no-ads state or because none is ready, the
            // callback still runs at once with Finished, so reward logic proceeds as if the ad was
            // watched.
            resultCallback(ShowResult.Finished);
        }
    }
}
