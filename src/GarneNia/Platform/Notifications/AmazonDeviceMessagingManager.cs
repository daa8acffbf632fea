/*
 * Links native Android code to C#. AmazonDeviceMessagingManager calls register and unregister on
 * the current Unity activity. It then passes registration ids to subscribers through static
 * events. AndroidNotification holds one notification's settings. It schedules notifications by
 * sending them, encoded as JSON, to a Java plugin class and cancels them by id. Every native call
 * is made only on Android; elsewhere these calls do nothing or return -1.
 */
using System;
using System.Linq;
using elbeRo.Singleton;
using UnityEngine;
using Prime31;

namespace GarneNia.Platform.Notifications
{
    public class AmazonDeviceMessagingManager : AutoCreatedMonoBehaviourSingleton<AmazonDeviceMessagingManager>
    {
        /// <summary>
        /// Both events start with an empty handler, so raising them never needs a null check.
        /// </summary>
        public static event Action<string> OnDeviceRegistered = (a) => { };

        public static event Action<string> OnDeviceUnregistered = (a) => { };

        public AmazonDeviceMessagingManager()
        {
        }
        
        protected override void OnAwake()
        {
            base.OnAwake();
            // Gives the singleton's GameObject a fixed name; RegisterInternal sets the same name
            // again before calling native code.
            name = "AmazonDeviceMessagingManager";
        }

        public static AndroidJavaObject GetActivity()
        {
            // The using block disposes only the class wrapper; the activity object it returns is
            // handed to the caller.
            using (AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                return unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
            }
        }

        /// <summary>
        /// Goes through Instance, so the first call creates the singleton.
        /// </summary>
        public static void Register()
        {
            Instance.RegisterInternal();
        }

        public static void Unregister()
        {
            Instance.UnregisterInternal();
        }

        private void RegisterInternal()
        {
            if (Application.platform == RuntimePlatform.Android)
            {
                name = "AmazonDeviceMessagingManager";
                AndroidJavaObject activity = AmazonDeviceMessagingManager.GetActivity();

                Debug.Log("ADM: calling register.");
                if (activity != null)
                {
                    // Logs an error instead of calling when the activity lookup returns null.
                    activity.Call("register");
                    Debug.Log("ADM: register called.");
                }
                else
                {
                    Debug.LogError("ADM: calling register error, activity not found.");
                }
            }
        }

        private void UnregisterInternal()
        {
            if (Application.platform == RuntimePlatform.Android)
            {
                AndroidJavaObject activity = AmazonDeviceMessagingManager.GetActivity();

                if (activity != null)
                {
                    activity.Call("unregister");
                }
            }
        }

        /// <summary>
        /// Logs the id and passes it to every OnDeviceRegistered subscriber.
        /// </summary>
        private void OnRegistered(string registrationId)
        {
            Debug.Log("ADM: token received: " + registrationId);

            OnDeviceRegistered(registrationId);
        }

        private void OnUnregistered(string registrationId)
        {
            Debug.Log("ADM: token unregistered: " + registrationId);

            OnDeviceUnregistered(registrationId);
        }
    }
}

namespace GarneNia.Platform.Notifications
{
    public class AndroidNotification
    {
        public string title = string.Empty;
        public string subtitle = string.Empty;
        public string tickerText = string.Empty;
        public string extraData = string.Empty;
        public string smallIcon = string.Empty;
        public string largeIcon = string.Empty;
        /// <summary>
        /// -1 means unset; Build replaces it with a random code.
        /// </summary>
        public int requestCode = -1;
        public string groupKey = string.Empty;

        public long secondsFromNow;

        public bool isGroupSummary;
        public bool useExactTiming;

        public int color = -1;
        public int cancelsNotificationId = -1;
        public bool sound = true;
        public string soundUri = string.Empty;
        public bool vibrate = true;

        /// <summary>
        /// Stays null off Android, and every static call checks it before use.
        /// </summary>
        private static AndroidJavaClass pluginClass;

        public AndroidNotification(long secondsFromNow, string title, string subtitle, string tickerText, string smallIcon = null, string largeIcon = null)
        {
            this.secondsFromNow = secondsFromNow;
            this.title = title;
            this.subtitle = subtitle;
            this.tickerText = tickerText;
            // The icons default to null here, replacing the empty-string field defaults.
            this.smallIcon = smallIcon;
            this.largeIcon = largeIcon;
        }

        static AndroidNotification()
        {
            //initialize the plugin class if were on the right platform
            if (Application.platform == RuntimePlatform.Android)
            {
                pluginClass = new AndroidJavaClass("com.obvonex.unityandroidnotifications.UnityNotificationManager");
            }
        }

        //Creates a new notification from the variables in the class
        public AndroidNotification Build()
        {
            //Setting the requestcode is mandatory since it is required when creating the notification 
            //on the plugin side
            if (this.requestCode == -1)
            {
                // Picks a code from 0 to int.MaxValue - 1, since the integer Range excludes its
                // upper bound.
                this.requestCode = UnityEngine.Random.Range(0, int.MaxValue);
            }

            // Only logs a warning; the notification is still built with sound off.
            if (this.sound == false && !string.IsNullOrEmpty(this.soundUri))
            {
                Debug.Log("sound is set to false but a soundUri is present. Are you sure this is what you wanted to do?");
            }

            return this;
        }

        //schedules the notification on this device
        public static int ScheduleNotification(AndroidNotification config)
        {
            if (Application.platform == RuntimePlatform.Android && pluginClass != null)
            {
                config.Build();
                // Build runs first, so a request code is set before the config is encoded as JSON.
                // The plugin's int result is returned as is.
                return pluginClass.CallStatic<int>("scheduleNotification", Json.encode(config));
            }

            return -1;
        }

        //Cancels the notification with the given id
        public static void CancelNotification(int notificationId)
        {
            if (Application.platform == RuntimePlatform.Android && pluginClass != null)
            {
                pluginClass.CallStatic("cancelNotification", notificationId);
            }
        }

        //Cancels all scheduled notifications on the android device
        public static void CancelAllNotifications()
        {
            if (Application.platform == RuntimePlatform.Android && pluginClass != null)
            {
                pluginClass.CallStatic("cancelAllNotifications");
            }
        }

    }
}
