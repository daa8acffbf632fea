// Stand-in of the BaaS SDK's core types (SdkCore), written from the game's calls.
using System.Collections.Generic;

namespace SdkCore
{
	/// <summary>
	/// Collects key-value pairs and builds a MultiTypeDictionary from them. A key added twice keeps
	/// the last value.
	/// </summary>
	public sealed class MultiTypeDictionaryBuilder
	{
		private readonly Dictionary<string, MultiTypeValue> values = new Dictionary<string, MultiTypeValue>();

		public MultiTypeDictionaryBuilder Add(string key, string value)
		{
			this.values[key] = value;
			return this;
		}

		public MultiTypeDictionaryBuilder Add(string key, long value)
		{
			this.values[key] = value;
			return this;
		}

		public MultiTypeDictionary Build()
		{
			return new MultiTypeDictionary(this.values);
		}
	}
}
