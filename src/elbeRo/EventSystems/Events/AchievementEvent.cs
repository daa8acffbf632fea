namespace elbeRo.EventSystems.Events
{
	/// <summary>
	/// Sent when progress on an achievement is reported.
	/// </summary>
	public sealed class AchievementEvent : GameEvent
	{
		/// <summary>
		/// The id of the achievement.
		/// </summary>
		public string AchievementId { get; set; }

		/// <summary>
		/// True when the report completed the achievement.
		/// </summary>
		public bool Completed { get; set; }

		public override void OnReturnedToPool()
		{
			AchievementId = null;
			Completed = false;
			base.OnReturnedToPool();
		}
	}
}
