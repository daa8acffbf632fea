using System;

namespace GarneNia.Character
{
	/// <summary>
	/// Carries no data; an image attachment has nothing per-player to save.
	/// </summary>
	[Serializable]
	[System.Runtime.Serialization.DataContract]
	public class ImageAttachmentRecord : AbstractAttachmentRecord
	{
		public ImageAttachmentRecord(ImageAttachment attachment)
		{
		}
	}
}
