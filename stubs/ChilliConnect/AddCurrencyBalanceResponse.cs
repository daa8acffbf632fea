// Stand-in of the ChilliConnect BaaS SDK, written from the game's calls.
namespace ChilliConnect
{
	/// <summary>
	/// The answer to a balance add; it carries nothing the game reads.
	/// </summary>
	public sealed class AddCurrencyBalanceResponse
	{
		internal AddCurrencyBalanceResponse()
		{
		}
	}
}
