/*
 * If notifications are enabled and no device token is registered yet, starts remote notification
 * setup, then reports success.
 */
using GarneNia.Platform.BaaS.Requests;
using GarneNia.Platform.Notifications;

namespace GarneNia.Platform.BaaS.Requests
{
    public sealed class EnableNotifcationsRequest : AbstractRequest
    {
        public EnableNotifcationsRequest() { }

        protected override void StartRequest()
        {
            EnableNotifications();
        }

        public void EnableNotifications()
        {
            if(NotificationsManager.AreNotificationsEnabled && !NotificationsManager.IsDeviceTokenRegistered)
            {
                NotificationsManager.SetupRemoteNotifications();
            }

            // Finishes with success straight away, whether setup ran, was skipped or is still
            // running.
            FinishWithMessage("Notifications Enabled.");
        }
    }
}
