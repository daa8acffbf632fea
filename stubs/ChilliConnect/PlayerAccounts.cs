// Stand-in of the ChilliConnect BaaS SDK and server: player accounts, logins and links.
using System;
using System.Linq;
using System.Net.Mail;

namespace ChilliConnect
{
	/// <summary>
	/// Creates players, logs them in by what was registered for them, links and unlinks devices and
	/// Facebook, and keeps the player's details. A Facebook access token stands for its Facebook
	/// user here.
	/// </summary>
	public sealed class PlayerAccounts
	{
		private readonly ChilliConnectSdk sdk;

		internal PlayerAccounts(ChilliConnectSdk sdk)
		{
			this.sdk = sdk;
		}

		/// <summary>
		/// Creates a player with a new id and secret. It does not log the player in.
		/// </summary>
		public void CreatePlayer(CreatePlayerRequestDesc desc, Action<CreatePlayerRequest, CreatePlayerResponse> successCallback, Action<CreatePlayerRequest, CreatePlayerError> errorCallback)
		{
			// This stub ignores the request description and never calls errorCallback: it makes
			// the player locally and answers at once. The real SDK sends the description to the
			// ChilliConnect server, and that call can fail and reach errorCallback.
			ServerPlayer player = ChilliConnectServer.CreatePlayer();
			successCallback(new CreatePlayerRequest(), new CreatePlayerResponse(player.Id, player.Secret));
		}

		public void LogInUsingMobileDeviceId(LogInUsingMobileDeviceIdRequestDesc desc, Action<LogInUsingMobileDeviceIdRequest, LogInUsingMobileDeviceIdResponse> successCallback, Action<LogInUsingMobileDeviceIdRequest, LogInUsingMobileDeviceIdError> errorCallback)
		{
			string device = DeviceKey(desc.DeviceId, desc.Platform);
			ChilliConnectServer.Run(
				() => this.LogIn(p => p.Devices.Contains(device), "No player is linked to device " + device + "."),
				player => successCallback(new LogInUsingMobileDeviceIdRequest(), new LogInUsingMobileDeviceIdResponse(player.Id, ChilliConnectServer.CatalogVersion)),
				error => errorCallback(new LogInUsingMobileDeviceIdRequest(), new LogInUsingMobileDeviceIdError(LogInUsingMobileDeviceIdError.Error.LoginNotFound, error)));
		}

		public void LogInUsingChilliConnect(LogInUsingChilliConnectRequestDesc desc, Action<LogInUsingChilliConnectRequest, LogInUsingChilliConnectResponse> successCallback, Action<LogInUsingChilliConnectRequest, LogInUsingChilliConnectError> errorCallback)
		{
			ChilliConnectServer.Run(
				() => this.LogIn(p => p.Id == desc.ChilliConnectId && p.Secret == desc.ChilliConnectSecret, "No player has this id and secret."),
				player => successCallback(new LogInUsingChilliConnectRequest(), new LogInUsingChilliConnectResponse(ChilliConnectServer.CatalogVersion)),
				error => errorCallback(new LogInUsingChilliConnectRequest(), new LogInUsingChilliConnectError(LogInUsingChilliConnectError.Error.LoginNotFound, error)));
		}

		public void LogInUsingEmail(LogInUsingEmailRequestDesc desc, Action<LogInUsingEmailRequest, LogInUsingEmailResponse> successCallback, Action<LogInUsingEmailRequest, LogInUsingEmailError> errorCallback)
		{
			ChilliConnectServer.Run(
				() => this.LogIn(p => p.Email != null && string.Equals(p.Email, desc.Email, StringComparison.OrdinalIgnoreCase) && p.Password == desc.Password, "No player has this email and password."),
				player => successCallback(new LogInUsingEmailRequest(), new LogInUsingEmailResponse(player.Id, ChilliConnectServer.CatalogVersion)),
				error => errorCallback(new LogInUsingEmailRequest(), new LogInUsingEmailError(LogInUsingEmailError.Error.LoginNotFound, error)));
		}

		public void LogInUsingUserName(LogInUsingUserNameRequestDesc desc, Action<LogInUsingUserNameRequest, LogInUsingUserNameResponse> successCallback, Action<LogInUsingUserNameRequest, LogInUsingUserNameError> errorCallback)
		{
			ChilliConnectServer.Run(
				() => this.LogIn(p => p.UserName != null && p.UserName == desc.UserName && p.Password == desc.Password, "No player has this user name and password."),
				player => successCallback(new LogInUsingUserNameRequest(), new LogInUsingUserNameResponse(player.Id, ChilliConnectServer.CatalogVersion)),
				error => errorCallback(new LogInUsingUserNameRequest(), new LogInUsingUserNameError(LogInUsingUserNameError.Error.LoginNotFound, error)));
		}

		public void LogInUsingFacebook(LogInUsingFacebookRequestDesc desc, Action<LogInUsingFacebookRequest, LogInUsingFacebookResponse> successCallback, Action<LogInUsingFacebookRequest, LogInUsingFacebookError> errorCallback)
		{
			ChilliConnectServer.Run(
				() => this.LogIn(p => p.FacebookId != null && p.FacebookId == desc.FacebookAccessToken, "No player is linked to this Facebook account."),
				player => successCallback(new LogInUsingFacebookRequest(), new LogInUsingFacebookResponse(player.Id, player.FacebookId, player.DisplayName, ChilliConnectServer.CatalogVersion)),
				error => errorCallback(new LogInUsingFacebookRequest(), new LogInUsingFacebookError(LogInUsingFacebookError.Error.LoginNotFound, error)));
		}

		/// <summary>
		/// Links a device to the logged-in player. A device linked to another player is refused.
		/// </summary>
		public void LinkMobileDeviceId(LinkMobileDeviceIdRequestDesc desc, Action<LinkMobileDeviceIdRequest, LinkMobileDeviceIdResponse> successCallback, Action<LinkMobileDeviceIdRequest, LinkMobileDeviceIdError> errorCallback)
		{
			ChilliConnectServer.Run(
				() =>
				{
					ServerPlayer player = this.sdk.Player;
					string device = DeviceKey(desc.DeviceId, desc.Platform);
					if (ChilliConnectServer.FindPlayer(p => p != player && p.Devices.Contains(device)) != null)
					{
						throw new InvalidOperationException("Device " + device + " is linked to another player.");
					}
					if (!player.Devices.Contains(device))
					{
						player.Devices.Add(device);
					}
					return new LinkMobileDeviceIdResponse(desc.DeviceId);
				},
				response => successCallback(new LinkMobileDeviceIdRequest(), response),
				error => errorCallback(new LinkMobileDeviceIdRequest(), new LinkMobileDeviceIdError(error)));
		}

		/// <summary>
		/// Takes a device off the player it is linked to, which after a switch of accounts is not the
		/// logged-in one. A device linked to nobody is refused.
		/// </summary>
		public void UnlinkMobileDeviceId(string deviceId, string platform, Action<UnlinkMobileDeviceIdRequest, UnlinkMobileDeviceIdResponse> successCallback, Action<UnlinkMobileDeviceIdRequest, UnlinkMobileDeviceIdError> errorCallback)
		{
			ChilliConnectServer.Run(
				() =>
				{
					string device = DeviceKey(deviceId, platform);
					ServerPlayer linked = ChilliConnectServer.FindPlayer(p => p.Devices.Contains(device));
					if (linked == null)
					{
						throw new InvalidOperationException("Device " + device + " is not linked to a player.");
					}
					linked.Devices.Remove(device);
					return new UnlinkMobileDeviceIdResponse(deviceId);
				},
				response => successCallback(new UnlinkMobileDeviceIdRequest(), response),
				error => errorCallback(new UnlinkMobileDeviceIdRequest(), new UnlinkMobileDeviceIdError(error)));
		}

		/// <summary>
		/// Links a Facebook account to the logged-in player. An account linked to another player, or a
		/// second account for this player, is refused.
		/// </summary>
		public void LinkFacebookAccount(LinkFacebookAccountRequestDesc desc, Action<LinkFacebookAccountRequest, LinkFacebookAccountResponse> successCallback, Action<LinkFacebookAccountRequest, LinkFacebookAccountError> errorCallback)
		{
			ChilliConnectServer.Run(
				() =>
				{
					ServerPlayer player = this.sdk.Player;
					string facebookId = desc.FacebookAccessToken;
					if (string.IsNullOrEmpty(facebookId))
					{
						throw new InvalidOperationException("The Facebook access token is empty.");
					}
					if (ChilliConnectServer.FindPlayer(p => p != player && p.FacebookId == facebookId) != null)
					{
						throw new InvalidOperationException("This Facebook account is linked to another player.");
					}
					if (player.FacebookId != null && player.FacebookId != facebookId)
					{
						throw new InvalidOperationException("The player is linked to another Facebook account.");
					}
					player.FacebookId = facebookId;
					return new LinkFacebookAccountResponse();
				},
				response => successCallback(new LinkFacebookAccountRequest(), response),
				error => errorCallback(new LinkFacebookAccountRequest(), new LinkFacebookAccountError(error)));
		}

		public void UnlinkFacebookAccount(Action<UnlinkFacebookAccountResponse> successCallback, Action<UnlinkFacebookAccountError> errorCallback)
		{
			ChilliConnectServer.Run(
				() =>
				{
					ServerPlayer player = this.sdk.Player;
					if (player.FacebookId == null)
					{
						throw new InvalidOperationException("The player is not linked to Facebook.");
					}
					player.FacebookId = null;
					return new UnlinkFacebookAccountResponse();
				},
				successCallback,
				error => errorCallback(new UnlinkFacebookAccountError(error)));
		}

		public void GetPlayerDetails(Action<GetPlayerDetailsResponse> successCallback, Action<GetPlayerDetailsError> errorCallback)
		{
			ChilliConnectServer.Run(
				() => this.sdk.Player,
				player => successCallback(new GetPlayerDetailsResponse(player.UserName, player.DisplayName, player.Email)),
				error => errorCallback(new GetPlayerDetailsError(error)));
		}

		/// <summary>
		/// Sets the details given (null ones are kept). An empty user name, email or password, an email
		/// that is no address, and a user name or email another player has are refused.
		/// </summary>
		public void SetPlayerDetails(SetPlayerDetailsRequestDesc desc, Action<SetPlayerDetailsRequest, SetPlayerDetailsResponse> successCallback, Action<SetPlayerDetailsRequest, SetPlayerDetailsError> errorCallback)
		{
			ChilliConnectServer.Run(
				() =>
				{
					ServerPlayer player = this.sdk.Player;
					if (new[] { desc.UserName, desc.Email, desc.Password }.Any(value => value != null && value.Trim().Length == 0))
					{
						throw new InvalidOperationException("A user name, email or password is empty.");
					}
					MailAddress address;
					if (desc.Email != null && !MailAddress.TryCreate(desc.Email, out address))
					{
						throw new InvalidOperationException("The email " + desc.Email + " is no address.");
					}
					if (desc.UserName != null && ChilliConnectServer.FindPlayer(p => p != player && p.UserName == desc.UserName) != null)
					{
						throw new InvalidOperationException("The user name " + desc.UserName + " is taken.");
					}
					if (desc.Email != null && ChilliConnectServer.FindPlayer(p => p != player && string.Equals(p.Email, desc.Email, StringComparison.OrdinalIgnoreCase)) != null)
					{
						throw new InvalidOperationException("The email " + desc.Email + " is taken.");
					}
					player.UserName = desc.UserName ?? player.UserName;
					player.DisplayName = desc.DisplayName ?? player.DisplayName;
					player.Email = desc.Email ?? player.Email;
					player.Password = desc.Password ?? player.Password;
					return new SetPlayerDetailsResponse(player.UserName, player.DisplayName, player.Email);
				},
				response => successCallback(new SetPlayerDetailsRequest(), response),
				error => errorCallback(new SetPlayerDetailsRequest(), new SetPlayerDetailsError(error)));
		}

		private static string DeviceKey(string deviceId, string platform)
		{
			return platform + "/" + deviceId;
		}

		private ServerPlayer LogIn(Predicate<ServerPlayer> match, string notFound)
		{
			ServerPlayer player = ChilliConnectServer.FindPlayer(match);
			if (player == null)
			{
				throw new InvalidOperationException(notFound);
			}
			this.sdk.LogIn(player);
			return player;
		}
	}
}
