// Stand-in of the Unity engine (not the engine): a renderer of a sprite that keeps the sprite, colour and size set on it.
namespace UnityEngine
{
	public sealed class SpriteRenderer : Renderer
	{
		public Sprite sprite { get; set; }

		public Color color { get; set; } = Color.white;

		public Vector2 size { get; set; }
	}
}
