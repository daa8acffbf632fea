// Stand-in of the activity of Prime31's Amazon Device Messaging plug-in (not the plug-in): register gives the device an id and tells the game's "AmazonDeviceMessagingManager" object, as the plug-in does.
namespace com.unity3d.player
{
	using System;
	using UnityEngine;

	public sealed class AmazonMessagingActivity
	{
		/// <summary>Null while the device is not registered.</summary>
		public string RegistrationId { get; private set; }

		public void register()
		{
			this.RegistrationId = this.RegistrationId ?? "amzn1.adm-registration." + Guid.NewGuid().ToString("N");
			AmazonMessagingActivity.Send("OnRegistered", this.RegistrationId);
		}

		public void unregister()
		{
			string id = this.RegistrationId;
			this.RegistrationId = null;
			if (id != null)
				AmazonMessagingActivity.Send("OnUnregistered", id);
		}

		private static void Send(string message, string id)
		{
			GameObject receiver = GameObject.Find("AmazonDeviceMessagingManager");
			if (receiver != null)
				receiver.SendMessage(message, id);
		}
	}
}
