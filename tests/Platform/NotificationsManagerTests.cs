/*
 * Checks that NotificationsManager schedules its static notifications on the device, and that
 * registering stores the Firebase token and marks notifications enabled.
 */
namespace Tests.Platform
{
	using com.obvonex.unityandroidnotifications;
	using GarneNia.Platform.Notifications;
	using Xunit;

	public sealed class NotificationsManagerTests : PlatformTest
	{
		[Fact]
		public void StaticNotificationsAreScheduledOnTheDevice()
		{
			// Cleared so that the single entry checked below is the one this call scheduled.
			UnityNotificationManager.Scheduled.Clear();

			NotificationsManager.Instance.ScheduleStaticNotifications();

			string scheduled = Assert.Single(UnityNotificationManager.Scheduled).Value;
			Assert.Contains("\"title\":\"" + elbeRo.Localization.Localizer.Get("Notification.Comeback.Title") + "\"", scheduled);
			// The payload is matched as JSON text: the localized title and a delay of 1800
			// seconds.
			Assert.Contains("\"secondsFromNow\":1800", scheduled);
		}

		[Fact]
		public void PushTokenIsRegisteredWithTheBaaS()
		{
			NotificationsManager.RegisterNotifications();
			this.RunUntil(() => NotificationsManager.IsDeviceTokenRegistered);

			Assert.Equal(Firebase.Messaging.FirebaseMessaging.Token, NotificationsManager.DeviceToken);
			Assert.True(NotificationsManager.AreNotificationsEnabled);
		}
	}
}
