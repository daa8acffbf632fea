namespace elbeRo.Attributes
{
	using System;
	using UnityEngine;

	/// <summary>
	/// The string field holds a localization key; the inspector shows its text.
	/// </summary>
	[AttributeUsage(AttributeTargets.Field, Inherited = true, AllowMultiple = false)]
	public class LocalizedStringAttribute : PropertyAttribute
	{
	}
}
