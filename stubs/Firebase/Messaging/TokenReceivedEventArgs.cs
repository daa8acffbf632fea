// Stand-in of the Firebase SDK (not Firebase): the device's push token, as FirebaseMessaging.TokenReceived hands it.
namespace Firebase.Messaging
{
	using System;

	public sealed class TokenReceivedEventArgs : EventArgs
	{
		public TokenReceivedEventArgs(string token)
		{
			this.Token = token;
		}

		public string Token { get; private set; }
	}
}
