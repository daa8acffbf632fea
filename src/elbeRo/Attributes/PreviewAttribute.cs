using System;
using UnityEngine;

namespace elbeRo.Attributes
{
	/// <summary>
	/// The inspector shows a preview of the asset the field references.
	/// </summary>
	[AttributeUsage(AttributeTargets.Field, Inherited = true, AllowMultiple = false)]
	public class PreviewAttribute : PropertyAttribute
	{
		public PreviewAttribute()
		{
		}

		public PreviewAttribute(Type type)
		{
			Type = type;
		}

		/// <summary>
		/// The asset type previewed; null previews the field's own type.
		/// </summary>
		public Type Type { get; private set; }
	}
}
