// Stand-in of the ChilliConnect BaaS SDK, written from the game's calls.
using System.Collections.Generic;

namespace ChilliConnect
{
	/// <summary>
	/// The type and parameters of an event AddEvent records.
	/// </summary>
	public sealed class AddEventRequestDesc
	{
		public AddEventRequestDesc(string type)
		{
			this.Type = type;
		}

		public string Type { get; private set; }
		public IDictionary<string, string> Parameters { get; set; }
	}
}
