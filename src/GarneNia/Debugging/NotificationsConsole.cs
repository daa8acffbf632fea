/*
 * Debug panel whose single button schedules a test notification through NotificationsManager,
 * passing fixed test strings and the value 2.
 */
using GarneNia.Platform.Notifications;
using elbeRo.Debugging.Console;
using UnityEngine;

namespace GarneNia.Debugging
{
	public class NotificationsConsole : AbstractConsole 
	{
		public override string Name
		{
			get { return "Notifications"; }
		}

        public NotificationsConsole() : base()
        {
        }

		public override void OnGUI()
		{
            if (GUILayout.Button("Schedule Notifications"))
            {
                NotificationsManager.ScheduleNotification("Test Notification", 2, "Test", "Test Message");
            }
        }
	}
}
