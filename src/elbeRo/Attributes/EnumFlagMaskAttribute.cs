using System;
using UnityEngine;

namespace elbeRo.Attributes
{
	/// <summary>
	/// The inspector edits the enum field as a mask of flags.
	/// </summary>
	[AttributeUsage(AttributeTargets.Field, Inherited = true, AllowMultiple = false)]
	public class EnumFlagMaskAttribute : PropertyAttribute
	{
	}
}
