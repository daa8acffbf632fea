using System;
using UnityEngine;

namespace elbeRo.Attributes
{
	/// <summary>
	/// The inspector edits the string field with a popup of the names of the windows of the given type.
	/// </summary>
	[AttributeUsage(AttributeTargets.Field, Inherited = true, AllowMultiple = false)]
	public class WindowFieldAttribute : PropertyAttribute
	{
		public WindowFieldAttribute(Type type)
		{
			Type = type;
		}

		/// <summary>
		/// The menu or dialog type whose names are offered.
		/// </summary>
		public Type Type { get; private set; }
	}
}
