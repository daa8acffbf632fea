// Stand-in of the Unity engine (not the engine): a UI image that keeps its sprite and fill amount.
namespace UnityEngine.UI
{
	public class Image : MaskableGraphic
	{
		private float fillAmountValue = 1f;

		public Sprite sprite { get; set; }

		/// <summary>How much of a filled image shows, from 0 to 1.</summary>
		public float fillAmount
		{
			get { return this.fillAmountValue; }
			set { this.fillAmountValue = Mathf.Clamp01(value); }
		}

		/// <summary>The sprite's pixels per unit over the canvas's reference pixels per unit; both are Unity's default (100) here.</summary>
		public float pixelsPerUnit { get { return 1f; } }

		/// <summary>Sizes the rect to the sprite's size in pixels.</summary>
		public override void SetNativeSize()
		{
			if (this.sprite == null)
				return;
			Rect rect = this.sprite.rect;
			this.rectTransform.sizeDelta = new Vector2(rect.width / this.pixelsPerUnit, rect.height / this.pixelsPerUnit);
		}
	}
}
