// Stand-in of the BaaS SDK's core types (SdkCore), written from the game's calls.
using System.Collections;
using System.Collections.Generic;

namespace SdkCore
{
	/// <summary>
	/// A read-only dictionary of values by string key. Reading a missing key throws.
	/// </summary>
	public sealed class MultiTypeDictionary : IEnumerable<KeyValuePair<string, MultiTypeValue>>
	{
		private readonly Dictionary<string, MultiTypeValue> values;

		public MultiTypeDictionary(IDictionary<string, MultiTypeValue> values)
		{
			this.values = new Dictionary<string, MultiTypeValue>(values);
		}

		public MultiTypeValue this[string key]
		{
			get { return this.values[key]; }
		}

		public bool ContainsKey(string key)
		{
			return this.values.ContainsKey(key);
		}

		public string GetString(string key)
		{
			return this[key].AsString();
		}

		public int GetInt(string key)
		{
			return this[key].AsInt();
		}

		public long GetLong(string key)
		{
			return this[key].AsLong();
		}

		public float GetFloat(string key)
		{
			return this[key].AsFloat();
		}

		public double GetDouble(string key)
		{
			return this[key].AsDouble();
		}

		public IEnumerator<KeyValuePair<string, MultiTypeValue>> GetEnumerator()
		{
			return this.values.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return this.GetEnumerator();
		}
	}
}
