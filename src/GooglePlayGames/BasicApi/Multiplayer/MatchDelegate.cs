namespace GooglePlayGames.BasicApi.Multiplayer
{
	/// <summary>
	/// Delegate for match-related events.
	/// </summary>
	public delegate void MatchDelegate(TurnBasedMatch match, bool shouldAutoLaunch);
}
