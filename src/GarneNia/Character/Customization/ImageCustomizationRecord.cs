/*
 * Saves an image behaviour's tint at record creation as a SerializedColor, written by both Unity
 * and data-contract serialization; the get and set methods read or change the saved tint.
 */
using elbeRo.Serialization;
using System;
using System.Runtime.Serialization;
using UnityEngine;

namespace GarneNia.Character.Customization
{
	[Serializable]
	[DataContract]
	public class ImageCustomizationRecord : AbstractCustomizationBehaviourRecord, IColorCustomizationRecord
	{
		[SerializeField]
		[DataMember]
		private SerializedColor color;

		public ImageCustomizationRecord(ImageCustomization imageCustomization) : base(imageCustomization)
		{
			color = imageCustomization.Color;
		}

		public Color GetColor()
		{
			return color;
		}

		public void SetColor(Color color)
		{
			this.color = color;
		}
	}
}
