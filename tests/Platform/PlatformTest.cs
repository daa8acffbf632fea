namespace Tests.Platform
{
	using GarneNia.Platform.BaaS.Requests;
	using Tests.Start;

	/// <summary>The host's scene after a first start: the player logged in to a fresh BaaS server, the store unpaying.</summary>
	public abstract class PlatformTest : HostTest
	{
		/// <summary>Sends the request and runs frames until it is done.</summary>
		protected void Run(IRequest request)
		{
			bool done = false;
			RequestManager.SendRequest(request, r => done = true);
			this.RunUntil(() => done);
		}
	}
}
