using System;
using UnityEngine;

namespace elbeRo.Attributes
{
	/// <summary>
	/// The inspector edits the string field with a popup of the given values.
	/// </summary>
	[AttributeUsage(AttributeTargets.Field, Inherited = true, AllowMultiple = false)]
	public class StringPopupAttribute : PropertyAttribute
	{
		public StringPopupAttribute(params string[] values)
		{
			Values = values;
		}

		/// <summary>
		/// The values the popup offers.
		/// </summary>
		public string[] Values { get; private set; }
	}
}
