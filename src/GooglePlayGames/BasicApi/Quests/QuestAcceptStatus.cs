namespace GooglePlayGames.BasicApi.Quests
{
	/// <summary>
	/// Possible results when accepting a quest.
	/// </summary>
	public enum QuestAcceptStatus
	{
		/// <summary>
		/// The quest was accepted successfully.
		/// </summary>
		Success = 0,

		/// <summary>
		/// The player sent invalid data.
		/// </summary>
		BadInput = 1,

		/// <summary>
		/// An internal error occured while attempting to accept the quest.
		/// </summary>
		InternalError = 2,

		/// <summary>
		/// The player is not authorized to accept the quest.
		/// </summary>
		NotAuthorized = 3,

		/// <summary>
		/// Accepting the quest timed out.
		/// </summary>
		Timeout = 4,

		/// <summary>
		/// The player attempted to accept a quest that's not accessible anymore.
		/// </summary>
		QuestNoLongerAvailable = 5,

		/// <summary>
		/// The player attempted to accept a quest that has not started yet.
		/// </summary>
		QuestNotStarted = 6,
	}
}
