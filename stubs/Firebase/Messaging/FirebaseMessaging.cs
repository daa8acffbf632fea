// Stand-in of the Firebase SDK (not Firebase): push messaging; a subscriber to TokenReceived gets the device's token at once.
namespace Firebase.Messaging
{
	using System;

	public static class FirebaseMessaging
	{
		/// <summary>The device's registration token, made once per run.</summary>
		public static string Token { get; } = Guid.NewGuid().ToString("N");

		/// <summary>A new handler hears the token at once, as it does when the device has one.</summary>
		public static event EventHandler<TokenReceivedEventArgs> TokenReceived
		{
			add { value(null, new TokenReceivedEventArgs(FirebaseMessaging.Token)); }
			remove { }
		}

		/// <summary>No push server reaches this machine, so no message arrives.</summary>
		public static event EventHandler<MessageReceivedEventArgs> MessageReceived;
	}
}
