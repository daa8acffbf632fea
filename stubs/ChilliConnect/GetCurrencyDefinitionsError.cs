// Stand-in of the ChilliConnect BaaS SDK, written from the game's calls.
namespace ChilliConnect
{
	/// <summary>
	/// Why the server refused the call.
	/// </summary>
	public sealed class GetCurrencyDefinitionsError
	{
		public string ErrorDescription { get; private set; }
	}
}
