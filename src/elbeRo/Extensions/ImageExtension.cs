using UnityEngine;
using UnityEngine.UI;

namespace elbeRo.Extensions
{
	/// <summary>
	/// Extension methods for UI images.
	/// </summary>
	public static class ImageExtension
	{
		/// <summary>
		/// Shows the sprite in the image. With disableIfNull the image is shown only while it has a
		/// sprite; with setNativeSize it takes the sprite's size.
		/// </summary>
		public static void ApplySprite(this Image image, Sprite sprite, bool disableIfNull = true, bool setNativeSize = false)
		{
			image.sprite = sprite;

			if (disableIfNull)
			{
				image.enabled = sprite != null;
			}

			if (setNativeSize && sprite != null)
			{
				image.SetNativeSize();
			}
		}
	}
}
