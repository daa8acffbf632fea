using System;
using UnityEngine;

namespace elbeRo.Attributes
{
	/// <summary>
	/// The number field holds a time span in seconds; the inspector edits it as days, hours and minutes. Named with its suffix so [TimeSpan] does not bind to System.TimeSpan.
	/// </summary>
	[AttributeUsage(AttributeTargets.Field, Inherited = true, AllowMultiple = false)]
	public class TimeSpanAttribute : PropertyAttribute
	{
	}
}
