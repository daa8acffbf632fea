/*
 * Converts numeric MultiTypeValues to int through AsInt; anything non-numeric is refused by
 * CanConvert and leaves the current value.
 */
using UnityEngine;
using SdkCore;

namespace GarneNia.Platform.Data
{
	[System.Serializable]
	public class IntConverter : ValueConverter<int>
	{
		public IntConverter (int defaultValue = 0) : base(defaultValue)
		{
		}

		protected override bool DoCanConvert (MultiTypeValue value)
		{
			return value.IsNumber();
		}

		protected override bool DoConvert (MultiTypeValue value)
		{
			this.Value = value.AsInt();
			return true;
		}
	}
}
