// Stand-in of the ChilliConnect BaaS SDK, written from the game's calls.
using System.Collections.ObjectModel;
using SdkCore;

namespace ChilliConnect
{
	/// <summary>
	/// A real-money purchase definition with its store ids.
	/// </summary>
	public sealed class RealMoneyPurchaseDefinition
	{
		internal RealMoneyPurchaseDefinition(string key, string name, ReadOnlyCollection<string> tags, MultiTypeValue customData, string amazonId, string googleId, string iosId)
		{
			this.Key = key;
			this.Name = name;
			this.Tags = tags;
			this.CustomData = customData;
			this.AmazonId = amazonId;
			this.GoogleId = googleId;
			this.IosId = iosId;
		}

		public string Key { get; private set; }
		public string Name { get; private set; }
		public ReadOnlyCollection<string> Tags { get; private set; }
		public MultiTypeValue CustomData { get; private set; }
		public string AmazonId { get; private set; }
		public string GoogleId { get; private set; }
		public string IosId { get; private set; }
	}
}
