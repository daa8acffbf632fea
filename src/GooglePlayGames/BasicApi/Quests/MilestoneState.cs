namespace GooglePlayGames.BasicApi.Quests
{
	/// <summary>
	/// Possible states a milestone can be in.
	/// </summary>
	public enum MilestoneState
	{
		/// <summary>
		/// The milestone is part of an accepted quest, but this particular
		/// milestone has not started.
		/// </summary>
		NotStarted = 1,

		/// <summary>
		/// The milestone has been acted on, but the player has not yet
		/// completed it.
		/// </summary>
		NotCompleted = 2,

		/// <summary>
		/// The milestone has been completed but has not been claimed.
		/// </summary>
		CompletedNotClaimed = 3,

		/// <summary>
		/// The milestone has been claimed.
		/// </summary>
		Claimed = 4,
	}
}
