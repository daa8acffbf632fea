namespace GooglePlayGames.BasicApi.Events
{
	/// <summary>
	/// Options for event visibilities. If an event is hidden, an achievement is suggested.
	/// If the event is revealed, no achievement is suggested.
	/// </summary>
	public enum EventVisibility
	{
		/// <summary>
		/// This visibility suggests an achievement.
		/// </summary>
		Hidden = 1,

		/// <summary>
		/// This visibility does not suggest an achievement.
		/// </summary>
		Revealed = 2,
	}
}
