namespace GarneNia.Player.Requests
{
	using GarneNia.Platform;
	using GarneNia.Platform.BaaS.Requests;
	using GarneNia.UI;
	using elbeRo.Platform;
	using elbeRo.Singleton;

	/// <summary>
	/// Synchronizes the currency balance from the Chilli Connect server.
	/// </summary>
	public sealed class CurrencyBalanceSyncOperation : AbstractPlayerSyncOperation
	{
        /// <summary>
        /// Initializes a new instance of the <see cref="CurrencyBalanceSyncOperation"/> class.
        /// </summary>
        /// <param name="player">The player.</param>
        public CurrencyBalanceSyncOperation(IPlayer player) : base(player)
		{
		}

		protected override RequestQueue CreateRequestQueue()
		{
			RequestQueue queue = new RequestQueue();
			// This is the light resume sync, which fetches the balance and then triggers the
			// ticket replenish, with no login.
			queue.Enqueue(new GetPlayerCurrencyBalanceRequest(Player));
			queue.Enqueue(new ReplenishCurrencyRequest(Player, Currency.Tickets));

			return queue;
		}
	}
}
