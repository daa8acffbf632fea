// Stand-in of the ChilliConnect BaaS SDK, written from the game's calls.
namespace ChilliConnect
{
	/// <summary>
	/// The request that Metrics.AddEvent hands to its callbacks; the game reads nothing from it.
	/// </summary>
	public sealed class AddEventRequest
	{
	}
}
