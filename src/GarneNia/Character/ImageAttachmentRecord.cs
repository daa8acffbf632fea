/*
 * Image attachment record with no fields; the constructor stores nothing.
 */
using System;
using System.Runtime.Serialization;

namespace GarneNia.Character
{
	[Serializable]
	[DataContract]
	public class ImageAttachmentRecord : AbstractAttachmentRecord
	{
		public ImageAttachmentRecord(ImageAttachment attachment)
		{
		}
	}
}
