namespace GooglePlayGames.BasicApi
{
	/// <summary>
	/// The timespans that can be used to load leaderboards.
	/// </summary>
	public enum LeaderboardTimeSpan
	{
		/// <summary>
		/// Load scores for the current day.
		/// </summary>
		Daily = 1,

		/// <summary>
		/// Load scores for the current week.
		/// </summary>
		Weekly = 2,

		/// <summary>
		/// Load leaderboards for all time.
		/// </summary>
		AllTime = 3,
	}
}
