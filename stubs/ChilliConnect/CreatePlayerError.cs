// Stand-in of the ChilliConnect BaaS SDK, written from the game's calls.
namespace ChilliConnect
{
	/// <summary>
	/// Why the server refused the call: a code and a description.
	/// </summary>
	public sealed class CreatePlayerError
	{
		public enum Error
		{
		}

		public Error ErrorCode { get; private set; }
		public string ErrorDescription { get; private set; }
	}
}
