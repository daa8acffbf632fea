/*
 * Metadata whose only loaded field is an integer Time, read from the custom data's "time" entry.
 * It registers no attributes, so whether loading succeeds depends on the DoLoad override.
 */
using SdkCore;

namespace GarneNia.Platform.Data
{
	[System.Serializable]
	public class AdvertisingMetadata : Metadata
	{
		public const string TypeTag = "advertising";

		public const string TimeDBKey = "time";

		public AdvertisingMetadata() : base()
		{
		}

		#region implementation
		protected override string TypeTagEnforcer 
		{
			get
			{
				return AdvertisingMetadata.TypeTag;
			}
		}

		public int Time
		{
			get;
			private set;
		}
		#endregion

		protected override bool DoLoad(MultiTypeDictionary customData)
		{
			// A missing or non-numeric "time" entry fails the whole load before the base hook
			// runs.
			if (!this.ConvertTime (customData))
			{
				return false;
			}

			return base.DoLoad (customData);
		}

		protected bool ConvertTime(MultiTypeDictionary customData)
		{
			if (customData.ContainsKey (TimeDBKey) && customData [TimeDBKey].IsNumber ()) {
				this.Time = customData [TimeDBKey].AsInt ();
				return true;
			}

			return false;
		}
	}
}
