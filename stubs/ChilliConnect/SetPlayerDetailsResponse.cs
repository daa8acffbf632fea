// Stand-in of the ChilliConnect BaaS SDK, written from the game's calls.
namespace ChilliConnect
{
	/// <summary>
	/// The player's details after they were set.
	/// </summary>
	public sealed class SetPlayerDetailsResponse
	{
		internal SetPlayerDetailsResponse(string userName, string displayName, string email)
		{
			this.UserName = userName;
			this.DisplayName = displayName;
			this.Email = email;
		}

		public string UserName { get; private set; }
		public string DisplayName { get; private set; }
		public string Email { get; private set; }
	}
}
