/*
 * Converts a dictionary value into a new T filled through ChilliData.Load. The new object is kept
 * as Value even when its Load returns false, and that false is passed back.
 */
using UnityEngine;
using SdkCore;

namespace GarneNia.Platform.Data
{
	[System.Serializable]
	public class ChilliDataConverter<T> : ValueConverter<T> where T : ChilliData, new()
	{
		public ChilliDataConverter (T defaultValue = null) : base(defaultValue)
		{
		}

		protected override bool DoCanConvert (MultiTypeValue value)
		{
			return value.IsDictionary ();
		}

		protected override bool DoConvert (MultiTypeValue value)
		{
			this.Value = new T ();
			return this.Value.Load(value.AsDictionary());
		}
	}
}
