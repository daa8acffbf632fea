// Stand-in of the ChilliConnect BaaS SDK, written from the game's calls.
namespace ChilliConnect
{
	/// <summary>
	/// The details SetPlayerDetails sets; null ones are left as they are.
	/// </summary>
	public sealed class SetPlayerDetailsRequestDesc
	{
		public string UserName { get; set; }
		public string DisplayName { get; set; }
		public string Email { get; set; }
		public string Password { get; set; }
	}
}
