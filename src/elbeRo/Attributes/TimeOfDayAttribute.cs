using System;
using UnityEngine;

namespace elbeRo.Attributes
{
	/// <summary>
	/// The int field holds a time of day in seconds; the inspector edits it as hours and minutes.
	/// </summary>
	[AttributeUsage(AttributeTargets.Field, Inherited = true, AllowMultiple = false)]
	public class TimeOfDayAttribute : PropertyAttribute
	{
	}
}
