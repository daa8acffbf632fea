/*
 * Attribute that reads an integer through an IntConverter; Value holds the given default, 0 unless
 * set, until a numeric value is loaded.
 */
using UnityEngine;

namespace GarneNia.Platform.Data
{
	[System.Serializable]
	public class IntAttribute : DataAttribute<int, IntConverter>
	{
		public IntAttribute (string dbKey, DataRequirement required = DataRequirement.kNotRequired, int defaultValue = 0): base(new IntConverter(defaultValue), dbKey, required)
		{
		}

		public override int Value
		{
			get
			{
				return this.Converter.Value;
			}
		}
	}
}
