using System;
using System.Collections.Generic;

namespace elbeRo.Extensions
{
	/// <summary>
	/// Extension methods for lists.
	/// </summary>
	public static class ListExtension
	{
		/// <summary>
		/// The first item that matches, or the default value when none does.
		/// </summary>
		public static T FindFirstOrDefault<T>(this IList<T> list, Predicate<T> match)
		{
			for (int i = 0; i < list.Count; i++)
			{
				if (match(list[i]))
				{
					return list[i];
				}
			}

			return default(T);
		}
	}
}
