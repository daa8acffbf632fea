// Stand-in of the ChilliConnect BaaS SDK: the entry object that holds the player's login.
using System;

namespace ChilliConnect
{
	/// <summary>
	/// The SDK. Its parts call the in-process server at once, so every callback runs before the call
	/// returns. A login keeps the player's id here, as the real SDK keeps its access token.
	/// </summary>
	public sealed class ChilliConnectSdk
	{
		private string playerId;

		public ChilliConnectSdk(string appToken, bool verboseLogging)
		{
			this.PlayerAccounts = new PlayerAccounts(this);
			this.Catalog = new Catalog();
			this.Economy = new Economy(this);
			this.CloudData = new CloudData(this);
			this.CloudCode = new CloudCode(this);
			this.Metrics = new Metrics();
			this.PushNotifications = new PushNotifications(this);
		}

		public PlayerAccounts PlayerAccounts { get; private set; }
		public Catalog Catalog { get; private set; }
		public Economy Economy { get; private set; }
		public CloudData CloudData { get; private set; }
		public CloudCode CloudCode { get; private set; }
		public Metrics Metrics { get; private set; }
		public PushNotifications PushNotifications { get; private set; }

		/// <summary>
		/// The logged-in player. Throws InvalidOperationException when nobody is logged in or the
		/// server no longer knows the player.
		/// </summary>
		internal ServerPlayer Player
		{
			get
			{
				ServerPlayer player = this.playerId == null ? null : ChilliConnectServer.FindPlayer(p => p.Id == this.playerId);
				if (player == null)
				{
					throw new InvalidOperationException("The player is not logged in.");
				}
				return player;
			}
		}

		internal void LogIn(ServerPlayer player)
		{
			this.playerId = player.Id;
		}
	}
}
