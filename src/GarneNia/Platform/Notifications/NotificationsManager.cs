/*
 * Schedules local Android notifications and registers or unregisters the device's Firebase push
 * token with the backend. On awake it checks Firebase dependencies and subscribes to token and
 * message events. Each received token is saved in player prefs. The register and unregister
 * coroutines poll that saved token for up to ten seconds before they send their request. The
 * platform id returned for each scheduled notification is kept in player prefs under a string key,
 * so later cancel calls can find it. A currency-replenished listener, added on initialization and
 * removed on shutdown, schedules or cancels the replenish reminder.
 */
using elbeRo.Attributes;
using elbeRo.Extensions;
using elbeRo.Platform;
using elbeRo.Singleton;
using System;
using System.Collections;
using UnityEngine;

namespace GarneNia.Platform.Notifications
{
    [AddComponentMenu("GarneNia/Platform/Notifications/Notifications: Notifications Manager")]
    public sealed class NotificationsManager : MonoBehaviourSingleton<NotificationsManager>
    {
        #region Private Static Fields
        /// <summary>
        /// Holds the single pending register or unregister wait. It is static so that a new request
        /// can stop the previous one through KillAllDeviceTokenRequests.
        /// </summary>
        private static elbeRo.General.Coroutine deviceTokenCoroutine;
        private static Action<bool> remoteNotificationRegistryResult;
        private static Action<BaaS.Requests.RegisterPushTokenRequest> remoteNotificationUnregistryResult;
        #endregion
        #region Global Fields
        /// <summary>
        /// Player-prefs key under which the platform id of the currency-replenished notification is
        /// stored, so it can be cancelled or replaced later.
        /// </summary>
        private readonly string currencyReplenishedNotificationId = "CurrencyReplenished";
        #endregion
        /// <summary>
        /// Persisted flag. While it is true, SetupRemoteNotifications does not register again.
        /// </summary>
        public static bool IsDeviceTokenRegistered
        {
            get { return PlayerPrefsManager.GetBool("Settings.Notifications", false); }
            set { PlayerPrefsManager.SetBool("Settings.Notifications", value); }
        }
        /// <summary>
        /// Defaults to true, so registration is attempted on first run. It is overwritten by each
        /// register response (true only when the request had no error) and set to false after any
        /// unregister response.
        /// </summary>
        public static bool AreNotificationsEnabled
        {
            get { return PlayerPrefsManager.GetBool("Notifications.Enabled", true); }
            private set { PlayerPrefsManager.SetBool("Notifications.Enabled", value); }
        }
        /// <summary>
        /// Empty until OnFirebaseTokenReceived saves a token. WaitForDeviceToken treats empty as
        /// not yet available.
        /// </summary>
        public static string DeviceToken
        {
            get { return PlayerPrefsManager.GetString("Notifications.DeviceToken", string.Empty); }
            private set { PlayerPrefsManager.SetString("Notifications.DeviceToken", value); }
        }
        protected override void OnAwake()
        {
            base.OnAwake();
            // Firebase is checked on awake so the token handler is hooked before any registration
            // waits for a token.
            CheckFirebase();
        }
        protected override void OnInitialized()
        {
            base.OnInitialized();
            // The same handler is removed in OnShutdown. Both calls must pass the same delegate
            // for the removal to match.
            AbstractSingleton<elbeRo.EventSystems.EventSystem>.Instance.AddListener<BaaS.Requests.Events.CurrencyReplenishedEvent>(HandleCurrencyReplenishedEvent);
            InitializesHelpshift();
        }
        protected override void OnShutdown()
        {
            AbstractSingleton<elbeRo.EventSystems.EventSystem>.Instance.RemoveListener<BaaS.Requests.Events.CurrencyReplenishedEvent>(HandleCurrencyReplenishedEvent);
            base.OnShutdown();
        }
        /// <summary>
        /// The title and message are localization keys that are localized here. The delay is in
        /// seconds. The returned platform id is saved under the given id and replaces any earlier
        /// one, so only the most recent notification for that id can later be cancelled through it.
        /// </summary>
        public static void ScheduleNotification(string id, long delay, string title, string message)
        {
            int notificationId = AndroidNotification.ScheduleNotification(
                                                  new AndroidNotification(delay,
                                                                          title.GetLocalized(),
                                                                          message.GetLocalized(),
                                                                          null,
                                                                          "small_icon",
                                                                          "large_icon"));

            Debug.Log($"setup notification: {title}({notificationId}) in {delay} seconds");

            StoreNotificationId(id, notificationId);
        }
        public static string GetNotificationsService()
        {
            // Service name sent with both register and unregister requests.
            return "GCM";
        }
        public static string GetDeviceToken()
        {
            return DeviceToken;
        }
        public static void SetupRemoteNotifications()
        {
            // Registers only when notifications are enabled and no token is marked as registered.
            // After a failed register response sets AreNotificationsEnabled to false, this no
            // longer retries.
            if (AreNotificationsEnabled && !IsDeviceTokenRegistered)
            {
                RegisterNotifications();
            }
        }
        public static void RegisterNotifications()
        {
            // Stops any earlier register or unregister wait, so their callbacks cannot both fire.
            KillAllDeviceTokenRequests();
            deviceTokenCoroutine = elbeRo.General.Coroutine.Create(WaitForDeviceToken(10.0f,
                (success) =>
                {
                    if (success)
                    {
                        var deviceToken = GetDeviceToken();

                        // The Helpshift SDK receives the push token only on Android.
                        if (Application.platform == RuntimePlatform.Android)
                        {
                            RegisterHelpshiftDeviceToken(deviceToken);
                        }

                        var notificationService = GetNotificationsService();
                        var registerRequest = new BaaS.Requests.RegisterPushTokenRequest(notificationService, deviceToken);
                        // A successful response leaves notifications enabled. An error response
                        // disables them.
                        BaaS.Requests.RequestManager.SendRequest(registerRequest, (request) => AreNotificationsEnabled = !request.HasError);
                    }
                    else
                    {
                        Debug.LogWarning($"Register Remote Notifications: device token is null");
                    }
                }), true, null);
        }
        /// <summary>
        /// Calls to this method are compiled only when UNITY_ANDROID is defined. The body also
        /// checks the platform at runtime and skips the editor.
        /// </summary>
        [System.Diagnostics.ConditionalAttribute("UNITY_ANDROID")]
        private void InitializesHelpshift()
        {
            if (!Application.isEditor && Application.platform == RuntimePlatform.Android)
            {
                Debug.Log("Initializing Helpshift.");

                // Missing settings fall back to empty strings, and install is still called with
                // those values.
                var apiKey = RuntimePlayerSettings.Get("helpshiftAPIKey", string.Empty);
                var domainName = RuntimePlayerSettings.Get("helpshiftDomainName", string.Empty);
                var appId = RuntimePlayerSettings.Get("helpshiftAppID", string.Empty);

                // Install Helpshift
                var helpshift = Helpshift.HelpshiftSdk.getInstance();
                helpshift.install(apiKey, domainName, appId);

                Debug.Log("Helpshift initialized.");
            }
        }
        private static void RegisterHelpshiftDeviceToken(string deviceToken)
        {
            var helpshift = Helpshift.HelpshiftSdk.getInstance();
            helpshift.registerDeviceToken(deviceToken);
        }
        /// <summary>
        /// Polls once per frame and adds Time.deltaTime until a token exists or timeOut seconds
        /// have passed. At 60 fps, a 10-second timeout is roughly 600 frames. The callback runs
        /// once and re-reads the token, so a token that arrives on the last frame still counts as
        /// success.
        /// </summary>
        static IEnumerator WaitForDeviceToken(float timeOut, Action<bool> completed)
        {
            var time = 0.0f;

            while (string.IsNullOrEmpty(GetDeviceToken()) && time < timeOut)
            {
                yield return null;
                time += Time.deltaTime;
            }

            completed?.Invoke(!string.IsNullOrEmpty(GetDeviceToken()));
        }
        public static void UnregisterNotifications()
        {
            KillAllDeviceTokenRequests();
            // The service name is read once, before the wait starts, and captured by the callback.
            var service = GetNotificationsService();

            deviceTokenCoroutine = elbeRo.General.Coroutine.Create(WaitForDeviceToken(10.0f,
                (success) =>
                {
                    if (success)
                    {
                        var deviceToken = GetDeviceToken();
                        var unregisterRequest = new BaaS.Requests.UnregisterPushTokenRequest(service, deviceToken);
                        // Notifications are marked disabled whatever the response is, including an
                        // error.
                        BaaS.Requests.RequestManager.SendRequest(unregisterRequest, (request) => AreNotificationsEnabled = false);
                    }
                    else
                    {
                        Debug.LogWarning($"Unregister Remote Notifications failed: device token is null");
                    }
                }), true, null);
        }
        /// <summary>
        /// Stops the running wait and clears the reference, so its callback never runs.
        /// </summary>
        private static void KillAllDeviceTokenRequests()
        {
            if (deviceTokenCoroutine != null)
            {
                deviceTokenCoroutine.KillCoroutine();
                deviceTokenCoroutine = null;
            }
        }
        private void CancelAllNotifications()
        {
            // On iPhone nothing is cancelled. On other platforms every notification listed in the
            // local notification database is cancelled through its stored platform id.
            if (UnityEngine.Application.platform != UnityEngine.RuntimePlatform.IPhonePlayer)
            {
                // If no such database is registered, nothing is cancelled.
                if (elbeRo.Database.RuntimeDatabaseManager.TryGetDatabase(out elbeRo.Database.AbstractGenericObjectDatabase<LocalNotificationSettings> database))
                {
                    var numberOfAssets = database.GetAssetCount();

                    for (int i = 0; i < numberOfAssets; i++)
                    {
                        var settings = database.GetAssetAt(i) as LocalNotificationSettings;
                        CancelNotification(settings);
                    }
                }
            }
        }
        private static void StoreNotificationId(string key, int value)
        {
            PlayerPrefsManager.SetInt(key, value);
        }
        /// <summary>
        /// Returns -1 when nothing was stored under the key. That value is passed to
        /// AndroidNotification.CancelNotification unchanged.
        /// </summary>
        private static int RetrieveNotificationId(string key)
        {
            return PlayerPrefsManager.GetInt(key, -1);
        }
        private void CheckFirebase()
        {
            Firebase.DependencyStatus dependencyStatus = Firebase.FirebaseApp.CheckDependencies();

            // When dependencies are unavailable, a fix is attempted asynchronously and the status
            // is checked again once it finishes. Event handlers are added only if the status then
            // reads Available; otherwise an error is logged.
            if (dependencyStatus != Firebase.DependencyStatus.Available)
            {
                Firebase.FirebaseApp.FixDependenciesAsync().ContinueWith(task =>
                {
                    dependencyStatus = Firebase.FirebaseApp.CheckDependencies();
                    
                    if (dependencyStatus == Firebase.DependencyStatus.Available)
                    {
                        InitializeFirebase();
                    }
                    else
                    {
                        UnityEngine.Debug.LogError($"Could not resolve all Firebase dependencies: {dependencyStatus}");
                    }
                });
            }
            else
            {
                InitializeFirebase();
            }
        }
        private void InitializeFirebase()
        {
            // Without these subscriptions DeviceToken is never filled in, and every register or
            // unregister wait times out.
            Firebase.Messaging.FirebaseMessaging.TokenReceived += OnFirebaseTokenReceived;
            Firebase.Messaging.FirebaseMessaging.MessageReceived += OnFirebaseMessageReceived;
        }
        public void OnFirebaseTokenReceived(object sender, Firebase.Messaging.TokenReceivedEventArgs token)
        {
            Debug.Log($"GMS device token received: {token.Token}");
            // Saving the token is what ends the polling loop in WaitForDeviceToken.
            DeviceToken = token.Token;
        }
        public void OnFirebaseMessageReceived(object sender, Firebase.Messaging.MessageReceivedEventArgs e)
        {
            Debug.Log($"Remote push message received: {e.Message}");
        }
        private void HandleCurrencyReplenishedEvent(BaaS.Requests.Events.CurrencyReplenishedEvent @event)
        {
            // Nothing awarded cancels the pending reminder. A next replenish time in the future
            // reschedules it. A past time leaves whatever is already scheduled.
            if (@event.Awarded == 0)
            {
                CancelNotification(currencyReplenishedNotificationId);
            }
            else if (@event.NextReplenishTime > DateTime.Now)
            {
                ScheduleCurrencyReplenishedNotifications(@event.Currency, @event.NextReplenishTime);
            }
        }
        private void ScheduleCurrencyReplenishedNotifications(string currency, DateTime nextReplenish)
        {
            CancelNotification(currencyReplenishedNotificationId);

            // The delay is truncated to whole seconds. For example, 90.7 seconds ahead becomes a
            // delay of 90.
            var delta = (nextReplenish - DateTime.Now);
            var secondsFromNow = delta.TotalSeconds;
            // These keys are localized inside ScheduleNotification.
            ScheduleNotification(currencyReplenishedNotificationId, (long)secondsFromNow, "LocalNotifaction.Title.ReplenishedCurrency", "LocalNotifaction.Message.ReplenishedCurrency");
        }

        /// <summary>
        /// Clears every database-listed notification first, then schedules each valid entry from
        /// LocalNotificationsDatabase in index order.
        /// </summary>
        public void ScheduleStaticNotifications()
        {
            CancelAllNotifications();

            var notificationsCount = LocalNotificationsDatabase.GetNumNotifications();

            for (int i = 0; i < notificationsCount; i++)
            {
                var notification = LocalNotificationsDatabase.GetNotificationAt(i);

                if (notification.IsValid())
                {
                    ScheduleNotification(notification);
                }
            }
        }

        private void ScheduleNotification(LocalNotificationSettings notification)
        {
            // Cancels the previously stored platform id before the new id overwrites it, so an
            // earlier copy does not stay pending.
            CancelNotification(notification);
            var secondsFromNow = notification.GetSecondsFromNow();
            ScheduleNotification(notification.Id, secondsFromNow, notification.Title, notification.Message);
        }

        private void CancelNotification(LocalNotificationSettings notification)
        {
            CancelNotification(notification.Id);
        }

        /// <summary>
        /// Converts the stored string key into the platform id saved by ScheduleNotification and
        /// cancels that id.
        /// </summary>
        private void CancelNotification(string storedNotificationId)
        {
            var notificationId = RetrieveNotificationId(storedNotificationId);
            AndroidNotification.CancelNotification(notificationId);
        }
    }
}
