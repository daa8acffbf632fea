/*
 * Attribute that reads a boolean through a BoolConverter; Value stays at the given default until a
 * load converts a value.
 */
using UnityEngine;

namespace GarneNia.Platform.Data
{
	[System.Serializable]
	public class BoolAttribute : DataAttribute<bool, BoolConverter>
	{
        public BoolAttribute (string dbKey, DataRequirement required = DataRequirement.kNotRequired, bool defaultValue = false): base(new BoolConverter(defaultValue), dbKey, required)
		{
		}

		public override bool Value
		{
			get
			{
				return this.Converter.Value;
			}
		}
	}
}
