/*
 * Sprite record that also saves the attachment's colour at creation as a SerializedColor; nothing
 * here reads it back.
 */
using System;
using elbeRo.Serialization;
using System.Runtime.Serialization;
using UnityEngine;

namespace GarneNia.Character
{
	[Serializable]
	[DataContract]
	public class SpriteColorAttachmentRecord : SpriteAttachmentRecord
	{
		[SerializeField]
		[DataMember]
		private SerializedColor color;

		public SpriteColorAttachmentRecord(SpriteColorAttachment attachment) : base(attachment)
		{
			color = attachment.Color;
		}
	}
}
