// Stand-in of the ChilliConnect BaaS SDK, written from the game's calls.
namespace ChilliConnect
{
	/// <summary>
	/// The answer to a Facebook unlink; it carries nothing the game reads.
	/// </summary>
	public sealed class UnlinkFacebookAccountResponse
	{
		internal UnlinkFacebookAccountResponse()
		{
		}
	}
}
