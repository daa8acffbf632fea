namespace GooglePlayGames.BasicApi.Quests
{
	/// <summary>
	/// Possible states in which a quest exists.
	/// </summary>
	public enum QuestState
	{
		/// <summary>
		/// The quest is not available but will be available in the future
		/// When the quest becomes available, this status will be updated.
		/// </summary>
		Upcoming = 1,

		/// <summary>
		/// The quest is available to accept.
		/// </summary>
		Open = 2,

		/// <summary>
		/// The quest has been accepted but is not yet completed.
		/// Milestones in this quest may yet be claimed.
		/// </summary>
		Accepted = 3,

		/// <summary>
		/// The quest is fully completed. Milestones in the quest cannot be claimed.
		/// The quest may still be shown to the user in the UI if they have not claimed
		/// every milestone yet.
		/// </summary>
		Completed = 4,

		/// <summary>
		/// The quest is past its endTime but is not yet completed.
		/// Milestones in the quest cannot be claimed now but once the quests is
		/// refreshed future milestones may appear.
		/// </summary>
		Expired = 5,

		/// <summary>
		/// The player has failed to complete the quest. Milestones in the quest cannot
		/// be claimed.
		/// </summary>
		Failed = 6,
	}
}
