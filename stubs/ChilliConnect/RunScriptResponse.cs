// Stand-in of the ChilliConnect BaaS SDK, written from the game's calls.
using SdkCore;

namespace ChilliConnect
{
	/// <summary>
	/// What a cloud script answered.
	/// </summary>
	public sealed class RunScriptResponse
	{
		internal RunScriptResponse(MultiTypeValue output)
		{
			this.Output = output;
		}

		public MultiTypeValue Output { get; private set; }
	}
}
