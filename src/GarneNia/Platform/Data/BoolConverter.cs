/*
 * Converts numeric MultiTypeValues to bool through AsBool; non-numeric values are refused by
 * CanConvert, so the current value stays.
 */
using UnityEngine;
using SdkCore;

namespace GarneNia.Platform.Data
{
	[System.Serializable]
	public class BoolConverter : ValueConverter<bool>
	{
		public BoolConverter (bool defaultValue = false): base(defaultValue)
		{
		}

		protected override bool DoCanConvert (MultiTypeValue value)
		{
			return value.IsNumber();
		}

		protected override bool DoConvert (MultiTypeValue value)
		{
			this.Value = value.AsBool();

			return true;
		}
	}
}
