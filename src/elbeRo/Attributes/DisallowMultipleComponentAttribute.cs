using System;

namespace elbeRo.Attributes
{
	/// <summary>
	/// Only one object of the given type may be added to the same owner (a behaviour list of a ScriptableObject).
	/// </summary>
	[AttributeUsage(AttributeTargets.Class, Inherited = true, AllowMultiple = false)]
	public class DisallowMultipleComponentAttribute : Attribute
	{
		public DisallowMultipleComponentAttribute(Type type)
		{
			Type = type;
		}

		/// <summary>
		/// The type of which one object is allowed.
		/// </summary>
		public Type Type { get; private set; }
	}
}
