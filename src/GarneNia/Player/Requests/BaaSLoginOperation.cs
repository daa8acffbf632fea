namespace GarneNia.Player.Requests
{
	using GarneNia.Platform;
	using GarneNia.Platform.BaaS.Requests;
	using GarneNia.Platform.ChilliConnect;
	using GarneNia.UI;
	using elbeRo.Platform;
	using elbeRo.Singleton;
	using Platform.Notifications;

	/// <summary>
	/// Performs a general login and data synchronization from the Chilli Connect server.
	/// </summary>
	public sealed class BaaSLoginOperation : AbstractPlayerSyncOperation
	{
        /// <summary>
        /// Initializes a new instance of the <see cref="BaaSLoginOperation"/> class.
        /// </summary>
        /// <param name="player">The player.</param>
        public BaaSLoginOperation(IPlayer player) : base(player)
		{
		}

		protected override RequestQueue CreateRequestQueue()
		{
			RequestQueue queue = new RequestQueue();
			// Order matters: the login must come first so that the later requests run in an
			// authenticated session.
			queue.Enqueue(new CreateOrLoginPlayerRequest());
			queue.Enqueue(new GetPlayerDataRequest(Player));
			queue.Enqueue(new SynchronizeCloudDataRequest(Player, false));
			queue.Enqueue(new GetPlayerCurrencyBalanceRequest(Player));
			// Replenishing after the balance fetch lets the replenish result and its next
			// replenish time reach the balance.
			queue.Enqueue(new ReplenishCurrencyRequest(Player, Currency.Tickets));
			queue.Enqueue(new EnableNotifcationsRequest());
			queue.Enqueue(new StartSessionRequest());

			return queue;
		}
	}
}
