using System;
using UnityEngine;

namespace elbeRo.Attributes
{
	/// <summary>
	/// The string field holds a Guid that the inspector shows read-only. Named with its suffix so [Guid] does not bind to System.Guid.
	/// </summary>
	[AttributeUsage(AttributeTargets.Field, Inherited = true, AllowMultiple = false)]
	public class GuidAttribute : PropertyAttribute
	{
	}
}
