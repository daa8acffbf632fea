// Stand-in of the ChilliConnect BaaS SDK, written from the game's calls.
using SdkCore;

namespace ChilliConnect
{
	/// <summary>
	/// The key, value and attachment SetPlayerData stores.
	/// </summary>
	public sealed class SetPlayerDataRequestDesc
	{
		public SetPlayerDataRequestDesc(string key, MultiTypeValue value)
		{
			this.Key = key;
			this.Value = value;
		}

		public string Key { get; private set; }
		public MultiTypeValue Value { get; private set; }
		public string Attachment { get; set; }
	}
}
