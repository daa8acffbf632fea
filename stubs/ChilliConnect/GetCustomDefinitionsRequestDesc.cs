// Stand-in of the ChilliConnect BaaS SDK, written from the game's calls.
using System.Collections.Generic;

namespace ChilliConnect
{
	/// <summary>
	/// The custom type, tags and page (from 1) GetCustomDefinitions asks for.
	/// </summary>
	public sealed class GetCustomDefinitionsRequestDesc
	{
		public GetCustomDefinitionsRequestDesc(string key)
		{
			this.Key = key;
		}

		public string Key { get; private set; }
		public IList<string> Tags { get; set; }
		public int? Page { get; set; }
	}
}
