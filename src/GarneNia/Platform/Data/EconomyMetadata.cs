/*
 * Metadata for purchasable entries, adding a required integer Cost and a required string ItemKey.
 */
using SdkCore;

namespace GarneNia.Platform.Data
{
	[System.Serializable]
	public abstract class EconomyMetadata : Metadata
	{
		public const string CostDBKey = "Cost";
		public const string ItemKeyDBKey = "ItemKey";

		private IntAttribute costAttribute = new IntAttribute (EconomyMetadata.CostDBKey, DataRequirement.kRequired);
		private StringAttribute itemKeyAttribute = new StringAttribute (EconomyMetadata.ItemKeyDBKey, DataRequirement.kRequired);

		/// <summary>
		/// These run after the base constructors and before any subclass constructor body, so Cost
		/// and ItemKey are the first attributes checked on load.
		/// </summary>
		public EconomyMetadata () : base()
		{
			this.AddAttribute (costAttribute);
			this.AddAttribute (itemKeyAttribute);
		}

		public int Cost
		{
			get
			{
				return this.costAttribute.Value;
			}
		}

		public string ItemKey
		{
			get
			{
				return this.itemKeyAttribute.Value;
			}
		}
	}
}
