// Stand-in of the Unity engine (not the engine): a sprite, a rectangle of a texture with a pivot in pixels.
namespace UnityEngine
{
	public sealed class Sprite : Object
	{
		/// <summary>A blank placeholder (what a data file's art reference becomes): 100 by 100 pixels, pivot at the centre.</summary>
		private Sprite()
		{
			this.rect = new Rect(0f, 0f, 100f, 100f);
			this.pivot = new Vector2(50f, 50f);
		}

		public Rect rect { get; private set; }

		/// <summary>The pivot in pixels from the rectangle's lower left corner.</summary>
		public Vector2 pivot { get; private set; }

	}
}
