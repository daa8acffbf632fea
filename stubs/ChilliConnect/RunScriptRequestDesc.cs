// Stand-in of the ChilliConnect BaaS SDK, written from the game's calls.
using System.Collections.Generic;
using SdkCore;

namespace ChilliConnect
{
	/// <summary>
	/// The script RunScript runs and its parameters.
	/// </summary>
	public sealed class RunScriptRequestDesc
	{
		public RunScriptRequestDesc(string key)
		{
			this.Key = key;
		}

		public string Key { get; private set; }
		public IDictionary<string, MultiTypeValue> Params { get; set; }
	}
}
