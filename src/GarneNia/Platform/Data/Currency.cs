/*
 * Economy currency loaded from a ChilliConnect CurrencyDefinition. Name, key and tags come from
 * the definition itself, and three optional integer regeneration settings come from its custom
 * data dictionary.
 */
using System.Linq;
using ChilliConnect;

namespace GarneNia.Platform.Data
{
	[System.Serializable]
	public class Currency : EconomyItem
	{
		public const string RegenerationTimeDBKey = "RegenerationTime";
		public const string RegenerationRateDBKey = "RegenerationRate";
		public const string MaxRegenerationDBKey = "MaxRegeneration";

		/// <summary>
		/// Without a RegenerationTime entry the value is int.MaxValue; rate and maximum default to
		/// 0.
		/// </summary>
		private IntAttribute regenerationTimeAttribute = new IntAttribute (Currency.RegenerationTimeDBKey, DataRequirement.kNotRequired, int.MaxValue);
		private IntAttribute regenerationRateAttribute = new IntAttribute (Currency.RegenerationRateDBKey);
		private IntAttribute maxRegenerationAttribute = new IntAttribute (Currency.MaxRegenerationDBKey);

		public Currency() : base()
		{
			this.AddAttribute (regenerationTimeAttribute);
			this.AddAttribute (regenerationRateAttribute);
			this.AddAttribute (maxRegenerationAttribute);
		}

		public int RegenerationTime
		{
			get
			{
				return this.regenerationTimeAttribute.Value;
			}
		}

		public int RegenerationRate
		{
			get
			{
				return this.regenerationRateAttribute.Value;
			}
		}

		public int MaxRegeneration
		{
			get
			{
				return this.maxRegenerationAttribute.Value;
			}
		}

		/// <summary>
		/// Unlike InventoryItem.Load, this returns false when the definition has no dictionary
		/// custom data, even though name, key and tags are already set. Initialize appends tags, so
		/// loading the same object twice repeats them.
		/// </summary>
		public bool Load (CurrencyDefinition currencyDefinition)
		{
			if (currencyDefinition == null)
			{
				return false;
			}

			this.Initialize (currencyDefinition.Name, currencyDefinition.Key, currencyDefinition.Tags.ToArray ());

			if (currencyDefinition.CustomData != null  && currencyDefinition.CustomData.IsDictionary())
			{
				var dictionary = currencyDefinition.CustomData.AsDictionary ();

				if (dictionary != null) {
					return this.Load (dictionary);
				}
			}

			return false;
		}
	}
}
