// Stand-in of the ChilliConnect BaaS SDK and server: the player's push tokens.
using System;

namespace ChilliConnect
{
	/// <summary>
	/// One push token per service for the logged-in player. A different token replaces the one
	/// registered only when Overwrite is set.
	/// </summary>
	public sealed class PushNotifications
	{
		private readonly ChilliConnectSdk sdk;

		internal PushNotifications(ChilliConnectSdk sdk)
		{
			this.sdk = sdk;
		}

		public void RegisterToken(RegisterTokenRequestDesc desc, Action<RegisterTokenRequest> successCallback, Action<RegisterTokenRequest, RegisterTokenError> errorCallback)
		{
			ChilliConnectServer.Run(
				() =>
				{
					ServerPlayer player = this.sdk.Player;
					string token;
					if (string.IsNullOrEmpty(desc.Service) || string.IsNullOrEmpty(desc.Token))
					{
						throw new InvalidOperationException("A push token needs a service and a token.");
					}
					if (player.PushTokens.TryGetValue(desc.Service, out token) && token != desc.Token && desc.Overwrite != true)
					{
						throw new InvalidOperationException("Another " + desc.Service + " token is registered for the player.");
					}
					player.PushTokens[desc.Service] = desc.Token;
					return desc;
				},
				registered => successCallback(new RegisterTokenRequest()),
				error => errorCallback(new RegisterTokenRequest(), new RegisterTokenError(error)));
		}

		public void UnregisterToken(string service, string token, Action<UnregisterTokenRequest> successCallback, Action<UnregisterTokenRequest, UnregisterTokenError> errorCallback)
		{
			ChilliConnectServer.Run(
				() =>
				{
					ServerPlayer player = this.sdk.Player;
					string registered;
					if (!player.PushTokens.TryGetValue(service ?? string.Empty, out registered) || registered != token)
					{
						throw new InvalidOperationException("The token is not registered for " + service + ".");
					}
					return player.PushTokens.Remove(service);
				},
				removed => successCallback(new UnregisterTokenRequest()),
				error => errorCallback(new UnregisterTokenRequest(), new UnregisterTokenError(error)));
		}
	}
}
