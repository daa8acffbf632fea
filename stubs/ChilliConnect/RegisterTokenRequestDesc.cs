// Stand-in of the ChilliConnect BaaS SDK, written from the game's calls.
namespace ChilliConnect
{
	/// <summary>
	/// The service and push token RegisterToken registers; Overwrite replaces a different token.
	/// </summary>
	public sealed class RegisterTokenRequestDesc
	{
		public RegisterTokenRequestDesc(string service, string token)
		{
			this.Service = service;
			this.Token = token;
		}

		public string Service { get; private set; }
		public string Token { get; private set; }
		public bool? Overwrite { get; set; }
	}
}
