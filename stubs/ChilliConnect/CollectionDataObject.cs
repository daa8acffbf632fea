// Stand-in of the ChilliConnect BaaS SDK, written from the game's calls.
using SdkCore;

namespace ChilliConnect
{
	/// <summary>
	/// An object of a data collection; the game only names its value.
	/// </summary>
	public sealed class CollectionDataObject
	{
		public MultiTypeValue Value { get; private set; }
	}
}
