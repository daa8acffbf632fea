using System;
using System.Linq;
using System.Reflection;

namespace elbeRo.Extensions
{
	/// <summary>
	/// Extension methods for types.
	/// </summary>
	public static class TypeExtension
	{
		/// <summary>
		/// The fields of the type, found with the binding flags, whose type is T or derives from it.
		/// </summary>
		public static FieldInfo[] GetFields<T>(this Type type, BindingFlags bindingFlags)
		{
			return type.GetFields(bindingFlags).Where(field => typeof(T).IsAssignableFrom(field.FieldType)).ToArray();
		}
	}
}
