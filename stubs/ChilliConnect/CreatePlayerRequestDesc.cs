// Stand-in of the ChilliConnect BaaS SDK, written from the game's calls.
namespace ChilliConnect
{
	/// <summary>
	/// What CreatePlayer is asked with; the game sets nothing.
	/// </summary>
	public sealed class CreatePlayerRequestDesc
	{
	}
}
