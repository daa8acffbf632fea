namespace GooglePlayGames.BasicApi.Nearby
{
	/// <summary>
	/// Status of initializing the Nearby Connections API.
	/// </summary>
	public enum InitializationStatus
	{
		/// <summary>
		/// Initialization succeeded
		/// </summary>
		Success = 0,

		/// <summary>
		/// An update to Google Play services is required in order to use the Nearby
		/// Connections API. This update will be seamless to the use as long as Google
		/// Play services is able to auto-update itself.
		/// </summary>
		VersionUpdateRequired = 1,

		/// <summary>
		/// Internal error during initialization.
		/// </summary>
		InternalError = 2
	}
}
