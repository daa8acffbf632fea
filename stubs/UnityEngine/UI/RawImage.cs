// Stand-in of the Unity engine (not the engine): a UI image that shows a texture; it keeps the texture.
namespace UnityEngine.UI
{
	public class RawImage : MaskableGraphic
	{
		public Texture texture { get; set; }

		/// <summary>Sizes the rect to the texture's size in pixels.</summary>
		public override void SetNativeSize()
		{
			if (this.texture != null)
				this.rectTransform.sizeDelta = new Vector2(this.texture.width, this.texture.height);
		}
	}
}
