/*
 * Attribute that reads a string through a StringConverter; without a loaded string, Value is the
 * given default, an empty string unless set.
 */
using UnityEngine;

namespace GarneNia.Platform.Data
{
	[System.Serializable]
	public class StringAttribute : DataAttribute<string, StringConverter>
	{
        public StringAttribute (string dbKey, DataRequirement required = DataRequirement.kNotRequired, string defaultValue = "") : base(new StringConverter(defaultValue), dbKey, required)
		{
		}

		public override string Value
		{
			get
			{
				return this.Converter.Value;
			}
		}
	}
}
