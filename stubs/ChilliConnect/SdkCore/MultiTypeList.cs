// Stand-in of the BaaS SDK's core types (SdkCore), written from the game's calls.
using System.Collections;
using System.Collections.Generic;

namespace SdkCore
{
	/// <summary>
	/// A read-only list of values.
	/// </summary>
	public sealed class MultiTypeList : IEnumerable<MultiTypeValue>
	{
		private readonly List<MultiTypeValue> values;

		public MultiTypeList(IEnumerable<MultiTypeValue> values)
		{
			this.values = new List<MultiTypeValue>(values);
		}

		public int Count
		{
			get { return this.values.Count; }
		}

		public MultiTypeValue this[int index]
		{
			get { return this.values[index]; }
		}

		public IEnumerator<MultiTypeValue> GetEnumerator()
		{
			return this.values.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return this.GetEnumerator();
		}
	}
}
