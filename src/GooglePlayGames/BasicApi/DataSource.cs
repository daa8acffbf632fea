namespace GooglePlayGames.BasicApi
{
	/// <summary>
	/// Sources from where data can be retrieved.
	/// </summary>
	public enum DataSource
	{
		/// <summary>
		/// Read from the cache. If the cache isn't up to date, also read the
		/// data from the network and update the cache.
		/// </summary>
		ReadCacheOrNetwork,

		/// <summary>
		/// Don't check the cache, read the data from the network and update the
		/// cache.
		/// </summary>
		ReadNetworkOnly,
	}
}
