/*
 * Converts a list value element by element, appending each result to Value.
 */
using System.Collections.Generic;
using UnityEngine;
using SdkCore;

namespace GarneNia.Platform.Data
{
	[System.Serializable]
	public class ListConverter<TValue, TConverter> : ValueConverter<List<TValue>> where TConverter : ValueConverter<TValue>
	{
		public ListConverter () : this(new List<TValue>())
		{
		}

        public ListConverter(List<TValue> defaultValue) : base(defaultValue)
        {
        }

		protected override bool DoCanConvert (MultiTypeValue value)
		{
			return value.IsList();
		}

		protected override bool DoConvert (MultiTypeValue value)
		{
			// TConverter needs a constructor taking a single TValue, which receives
			// default(TValue). One instance is reused for every element, so each result is read
			// right after its conversion.
			TConverter converter = (TConverter)System.Activator.CreateInstance (typeof(TConverter), new object[]{ default(TValue) });
			MultiTypeList list = value.AsList ();
			foreach (MultiTypeValue innervalue in list) {
				if (converter.CanConvert (innervalue)) {
					if (converter.Convert (innervalue)) {
						TValue convertedValue = converter.Value;
						this.Value.Add (convertedValue);
					}
				}
			}
			// Elements that are refused or fail to convert are skipped. The list is not cleared
			// first, so converting again appends to earlier results.
			return true;
		}
	}
}
