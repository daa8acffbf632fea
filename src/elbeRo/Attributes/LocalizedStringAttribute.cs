using System;
using UnityEngine;

namespace elbeRo.Attributes
{
	/// <summary>
	/// The string field holds a localization key; the inspector shows its text.
	/// </summary>
	[AttributeUsage(AttributeTargets.Field, Inherited = true, AllowMultiple = false)]
	public class LocalizedStringAttribute : PropertyAttribute
	{
	}
}
