/*
 * Builds a UI Image for a slot from a sprite and a tint, but only when this behaviour has no
 * expression or its expression equals the requested one; otherwise it returns null. A saved colour
 * record can replace the tint.
 */
using elbeRo.AssetVerifier.Attributes;
using elbeRo.Attributes;
using UnityEngine;
using UnityEngine.UI;

namespace GarneNia.Character.Customization
{
	[AddComponentMenu("Image")]
	public class ImageCustomization : AbstractAttachmentBehaviour
	{
		[SerializeField]
		[VerifyNotNull]
		[Preview(null)]
		private Sprite sprite;

		[SerializeField]
		private Color color = Color.white;

		/// <summary>
		/// Shared by all instances and looked up by name on first use; a failed lookup stays null
		/// and is retried on the next call.
		/// </summary>
		private static Shader preMultipliedAlphaShader;

		public Sprite Sprite
		{
			get
			{
				return sprite;
			}
			set
			{
				sprite = value;
			}
		}

		public Color Color
		{
			get
			{
				return color;
			}
			set
			{
				color = value;
			}
		}

		public override GameObject CreateAttachment(Slot slot, string expression = null)
		{
			if (!preMultipliedAlphaShader)
				preMultipliedAlphaShader = Shader.Find("Raltarix/UI/Unlit-Transparent-PremultipliedAlpha");

			// The match is exact and case-sensitive; a null request matches only behaviours with
			// an empty expression.
			if (string.IsNullOrEmpty(Expression) || Expression.Equals(expression))
			{
				var obj = new GameObject(slot.name);
				var image = obj.AddComponent<Image>();
				// A new material takes the shader, so this Image alone uses it.
				image.material = new Material(preMultipliedAlphaShader);
				image.sprite = sprite;
				image.color = color;
				image.SetNativeSize();
				if (sprite)
				{
					// SetNativeSize leaves the size in units, so multiplying by pixelsPerUnit
					// gives pixels and the pixel pivot becomes a 0 to 1 fraction: pivot (32,16) on
					// a 64x32 sprite gives (0.5,0.5).
					var scaledSize = image.rectTransform.sizeDelta * image.pixelsPerUnit;
					var pivot = new Vector2(sprite.pivot.x / scaledSize.x, sprite.pivot.y / scaledSize.y);
					image.rectTransform.pivot = pivot;
				}

				return obj;
			}

			return null;
		}

		public override GameObject CreateAttachmentFromRecord(AbstractCustomizationBehaviourRecord record, Slot slot, string expression = null)
		{
			var obj = CreateAttachment(slot, expression);
			var colorRecord = record as IColorCustomizationRecord;
			if (obj != null && colorRecord != null)
			{
				var image = obj.GetComponent<Image>();
				if (image)
					image.color = colorRecord.GetColor();
			}
			return obj;
		}

		public override AbstractCustomizationBehaviourRecord CreateRecord()
		{
			return new ImageCustomizationRecord(this);
		}
	}
}
