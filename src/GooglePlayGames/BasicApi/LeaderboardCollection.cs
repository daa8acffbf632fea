namespace GooglePlayGames.BasicApi
{
	/// <summary>
	/// An enumeration of values that represent the possible collections to load
	/// scores.
	/// </summary>
	public enum LeaderboardCollection
	{
		/// <summary>
		/// Load the scores from the public collection.
		/// </summary>
		Public = 1,
		/// <summary>
		/// Load the scores from the social collection.
		/// </summary>
		Social = 2,
	}
}
