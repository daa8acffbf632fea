/*
 * Accepts only string values. A number under a string key is refused, so an optional attribute
 * keeps its default and a required one fails.
 */
using SdkCore;

namespace GarneNia.Platform.Data
{
	[System.Serializable]
	public class StringConverter : ValueConverter<string>
	{
        public StringConverter(string defaultValue = "") : base(defaultValue)
		{
		}

		protected override bool DoCanConvert (MultiTypeValue value)
		{
			return value.IsString();
		}

		protected override bool DoConvert (MultiTypeValue value)
		{
			this.Value = value.AsString();
			return true;
		}
	}
}
