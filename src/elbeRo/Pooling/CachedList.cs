using System;
using System.Collections.Generic;

namespace elbeRo.Pooling
{
	/// <summary>
	/// A pooled list for short-lived use: Get takes one from the pool, Dispose clears it and puts it
	/// back, so a using block needs no new list.
	/// </summary>
	public sealed class CachedList<T> : List<T>, IDisposable
	{
		private static readonly Stack<CachedList<T>> pool = new Stack<CachedList<T>>();

		private bool isPooled;

		private CachedList()
		{
		}

		/// <summary>
		/// An empty list from the pool, or a new one when the pool is empty.
		/// </summary>
		public static CachedList<T> Get()
		{
			if (pool.Count > 0)
			{
				CachedList<T> list = pool.Pop();
				list.isPooled = false;
				return list;
			}

			return new CachedList<T>();
		}

		/// <summary>
		/// Clears the list and returns it to the pool; the list must not be used afterwards.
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
