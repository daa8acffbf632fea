// Stand-in of the ChilliConnect BaaS SDK, written from the game's calls.
using System.Collections.ObjectModel;

namespace ChilliConnect
{
	/// <summary>
	/// The stored keys among those asked for.
	/// </summary>
	public sealed class GetPlayerDataResponse
	{
		internal GetPlayerDataResponse(ReadOnlyCollection<PlayerData> values)
		{
			this.Values = values;
		}

		public ReadOnlyCollection<PlayerData> Values { get; private set; }
	}
}
