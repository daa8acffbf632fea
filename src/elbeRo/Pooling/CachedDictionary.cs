using System;
using System.Collections.Generic;

namespace elbeRo.Pooling
{
	/// <summary>
	/// A pooled dictionary for short-lived use: Get takes one from the pool, Dispose clears it and
	/// puts it back.
	/// </summary>
	public sealed class CachedDictionary<TKey, TValue> : Dictionary<TKey, TValue>, IDisposable
	{
		private static readonly Stack<CachedDictionary<TKey, TValue>> pool = new Stack<CachedDictionary<TKey, TValue>>();

		private bool isPooled;

		private CachedDictionary()
		{
		}

		/// <summary>
		/// An empty dictionary from the pool, or a new one when the pool is empty.
		/// </summary>
		public static CachedDictionary<TKey, TValue> Get()
		{
			if (pool.Count > 0)
			{
				CachedDictionary<TKey, TValue> dictionary = pool.Pop();
				dictionary.isPooled = false;
				return dictionary;
			}

			return new CachedDictionary<TKey, TValue>();
		}

		/// <summary>
		/// Clears the dictionary and returns it to the pool; it must not be used afterwards.
		/// </summary>
		public void Dispose()
		{
			if (isPooled)
			{
				return;
			}

			Clear();
			isPooled = true;
			pool.Push(this);
		}
	}
}
