namespace elbeRo.Extensions
{
	using System;
	using System.Collections.Generic;

	/// <summary>
	/// Extension methods for sequences.
	/// </summary>
	public static class EnumerableExtension
	{
		/// <summary>
		/// The first item that matches, or the default when none does.
		/// </summary>
		public static T FindFirstOrDefault<T>(this IEnumerable<T> items, Predicate<T> match)
		{
			foreach (T item in items)
			{
				if (match(item))
				{
					return item;
				}
			}

			return default(T);
		}
	}
}
