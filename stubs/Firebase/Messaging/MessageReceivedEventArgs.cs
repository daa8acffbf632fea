// Stand-in of the Firebase SDK (not Firebase): a push message, as FirebaseMessaging.MessageReceived hands it.
namespace Firebase.Messaging
{
	using System;

	public sealed class MessageReceivedEventArgs : EventArgs
	{
		public FirebaseMessage Message { get; private set; }
	}
}
