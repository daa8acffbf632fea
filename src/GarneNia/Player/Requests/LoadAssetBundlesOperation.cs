namespace GarneNia.Player.Requests
{
	using GarneNia.Platform.BaaS.Requests;

	/// <summary>
	/// Loads the given asset bundles.
	/// </summary>
	public sealed class LoadAssetBundlesOperation : AbstractPlayerSyncOperation
	{
		private AssetBundleRequest assetBundleRequest;

		private string[] assetBundleNames;

        /// <summary>
        /// Initializes a new instance of the <see cref="LoadAssetBundlesOperation"/> class.
        /// </summary>
        /// <param name="player">The player.</param>
        public LoadAssetBundlesOperation(IPlayer player, params string[] assetBundleNames) : base(player)
		{
            this.assetBundleNames = assetBundleNames;
		}

		/// <summary>
		/// Gets the progress.
		/// </summary>
		/// <value>The progress.</value>
		public override float Progress
		{
			get
			{
				// While the bundle request is pending its own progress is shown, because the queue
				// progress only moves when a whole request finishes.
				if (assetBundleRequest != null && assetBundleRequest.IsPending)
				{
					return assetBundleRequest.Progress;
				}
				else
				{
					return base.Progress;
				}
			}
		}

		/// <summary>
		/// Creates the request queue.
		/// </summary>
		/// <returns>The request queue.</returns>
		protected override RequestQueue CreateRequestQueue()
		{
			RequestQueue queue = new RequestQueue();
			// The request is kept in a field so Progress can read it; all names go into this one
			// request.
			assetBundleRequest = new AssetBundleRequest(assetBundleNames);
			queue.Enqueue(assetBundleRequest);

			return queue;
		}
	}
}
