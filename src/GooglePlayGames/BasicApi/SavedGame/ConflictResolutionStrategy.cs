namespace GooglePlayGames.BasicApi.SavedGame
{
	/// <summary>
	/// Conflict callback delegate.
	/// </summary>
	public delegate void ConflictCallback(IConflictResolver resolver,
		ISavedGameMetadata original, byte[] originalData,
		ISavedGameMetadata unmerged, byte[] unmergedData);

	/// <summary>
	/// Conflict resolution strategy. Strategies are applied when opening saved games
	/// automatically when a conflict is detected.
	/// </summary>
	public enum ConflictResolutionStrategy
	{
		/// <summary>
		/// Pick the saved game with the longest accumulated playtime.
		/// </summary>
		UseLongestPlaytime,

		/// <summary>
		/// Select the local or original record.
		/// </summary>
		UseOriginal,

		/// <summary>
		/// Select the server or unmerged record
		/// </summary>
		UseUnmerged,
	}
}
