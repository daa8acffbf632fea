// Stand-in of the ChilliConnect BaaS SDK, written from the game's calls.
namespace ChilliConnect
{
	/// <summary>
	/// The store purchase AddIapEvent records.
	/// </summary>
	public sealed class AddIapEventRequestDesc
	{
		public AddIapEventRequestDesc(string item, float localCost, string localCurrency)
		{
			this.Item = item;
			this.LocalCost = localCost;
			this.LocalCurrency = localCurrency;
		}

		public string Item { get; private set; }
		public float LocalCost { get; private set; }
		public string LocalCurrency { get; private set; }
	}
}
