using elbeRo.Serialization;
using UnityEngine;

namespace elbeRo.Extensions
{
	/// <summary>
	/// Extension methods for objects.
	/// </summary>
	public static class ObjectExtension
	{
		/// <summary>
		/// Destroys the object: at once when immediate, else at the end of the frame.
		/// </summary>
		public static void Destroy(this Object obj, bool immediate = false)
		{
			if (immediate)
			{
				Object.DestroyImmediate(obj);
			}
			else
			{
				Object.Destroy(obj);
			}
		}

		/// <summary>
		/// A deep copy of the object made by serializing and deserializing it.
		/// </summary>
		public static T Clone<T>(this object source)
		{
			return (T)CustomSerializer.DeserializeFromString(CustomSerializer.SerializeToString(source));
		}
	}
}
