namespace elbeRo.Extensions
{
	using UnityEngine;

	/// <summary>
	/// Extension methods for engine objects.
	/// </summary>
	public static class ObjectExtension
	{
		/// <summary>
		/// Destroys the object: at the end of the frame while playing, at once in the editor
		/// (allowAssets is for assets, which the editor may destroy).
		/// </summary>
		public static void Destroy(this Object obj, bool allowAssets = false)
		{
			if (Application.isPlaying)
			{
				Object.Destroy(obj);
			}
			else
			{
				Object.DestroyImmediate(obj);
			}
		}
	}
}
