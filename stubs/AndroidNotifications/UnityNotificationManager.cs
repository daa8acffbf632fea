// Stand-in of the Android local-notification plug-in's Java class (not the plug-in), named as the game names it for AndroidJavaClass: keeps the notifications scheduled.
namespace com.obvonex.unityandroidnotifications
{
	using System.Collections.Generic;
	using System.Text.Json;

	public static class UnityNotificationManager
	{
		/// <summary>The notifications scheduled and not cancelled, by id: the JSON the game sent.</summary>
		public static readonly Dictionary<int, string> Scheduled = new Dictionary<int, string>();

		/// <summary>The id is the notification's "requestCode".</summary>
		public static int scheduleNotification(string json)
		{
			int id;
			using (JsonDocument document = JsonDocument.Parse(json))
				id = document.RootElement.GetProperty("requestCode").GetInt32();
			UnityNotificationManager.Scheduled[id] = json;
			return id;
		}

		public static void cancelNotification(int id)
		{
			UnityNotificationManager.Scheduled.Remove(id);
		}

		public static void cancelAllNotifications()
		{
			UnityNotificationManager.Scheduled.Clear();
		}
	}
}
