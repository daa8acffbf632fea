using GooglePlayGames.BasicApi.Multiplayer;

namespace GooglePlayGames.BasicApi
{
	/// <summary>
	/// Delegate type for invitation received events.
	/// </summary>
	public delegate void InvitationReceivedDelegate(Invitation invitation, bool shouldAutoAccept);
}
