namespace GooglePlayGames.BasicApi.Quests
{
	/// <summary>
	/// Possible responses when attempting to claim a milestone.
	/// </summary>
	public enum QuestClaimMilestoneStatus
	{
		/// <summary>
		/// The milestone was successfully claimed.
		/// </summary>
		Success = 0,

		/// <summary>
		/// The player sent invalid data.
		/// </summary>
		BadInput = 1,

		/// <summary>
		/// An internal error occured while attempting to claim the milestone.
		/// </summary>
		InternalError = 2,

		/// <summary>
		/// The player is not authorized to claim a milestone in that quest.
		/// </summary>
		NotAuthorized = 3,

		/// <summary>
		/// Attempting to claim the milestone timed out.
		/// </summary>
		Timeout = 4,

		/// <summary>
		/// The player attempted to claim a milestone that was already claimed.
		/// </summary>
		MilestoneAlreadyClaimed = 5,

		/// <summary>
		/// An error occured while attempting to claim the milestone.
		/// </summary>
		MilestoneClaimFailed = 6,
	}
}
