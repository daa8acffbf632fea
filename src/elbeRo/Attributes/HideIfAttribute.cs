using System;
using UnityEngine;

namespace elbeRo.Attributes
{
	/// <summary>
	/// The inspector hides the field while the named bool field holds the given value.
	/// </summary>
	[AttributeUsage(AttributeTargets.Field, Inherited = true, AllowMultiple = false)]
	public class HideIfAttribute : PropertyAttribute
	{
		public HideIfAttribute(string fieldName, bool value)
		{
			FieldName = fieldName;
			Value = value;
		}

		/// <summary>
		/// The name of the bool field that decides.
		/// </summary>
		public string FieldName { get; private set; }

		/// <summary>
		/// The value of that field that hides this one.
		/// </summary>
		public bool Value { get; private set; }
	}
}
