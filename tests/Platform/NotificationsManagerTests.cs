namespace Tests.Platform
{
	using com.obvonex.unityandroidnotifications;
	using GarneNia.Platform.Notifications;
	using UnityEngine;
	using Xunit;

	public sealed class NotificationsManagerTests : PlatformTest
	{
		private readonly NotificationsManager manager;

		public NotificationsManagerTests()
		{
			UnityNotificationManager.Scheduled.Clear();
			this.manager = SceneWiring.AddComponent<NotificationsManager>(new GameObject("NotificationsManager"));
		}

		[Fact]
		public void StaticNotificationsAreScheduledOnTheDevice()
		{
			this.manager.ScheduleStaticNotifications();

			string scheduled = Assert.Single(UnityNotificationManager.Scheduled).Value;
			Assert.Contains("\"title\":\"Come back\"", scheduled);
			Assert.Contains("\"secondsFromNow\":86400", scheduled);
		}

		[Fact]
		public void PushTokenIsRegisteredWithTheBaaS()
		{
			this.LogIn();

			NotificationsManager.RegisterNotifications();
			this.RunUntil(() => NotificationsManager.IsDeviceTokenRegistered);

			Assert.Equal(Firebase.Messaging.FirebaseMessaging.Token, NotificationsManager.DeviceToken);
			Assert.True(NotificationsManager.AreNotificationsEnabled);
		}
	}
}
