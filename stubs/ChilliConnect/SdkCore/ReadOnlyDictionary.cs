// Stand-in of the BaaS SDK's core types (SdkCore), written from the game's calls.
using System.Collections.Generic;

namespace SdkCore
{
	/// <summary>
	/// A read-only view of a dictionary; the framework's view does the work.
	/// </summary>
	public sealed class ReadOnlyDictionary<TKey, TValue> : System.Collections.ObjectModel.ReadOnlyDictionary<TKey, TValue>
	{
		public ReadOnlyDictionary(IDictionary<TKey, TValue> dictionary) : base(dictionary)
		{
		}
	}
}
