namespace GooglePlayGames.BasicApi
{
	/// <summary>
	/// An enumeration that represents the start of the leaderboard to load.
	/// </summary>
	public enum LeaderboardStart
	{
		/// <summary>
		/// Start the leaderboard load on the player after the top scores.
		/// </summary>
		TopScores = 1,

		/// <summary>
		/// Start the leaderboard load on the the player page.
		/// </summary>
		PlayerCentered = 2,
	}
}
