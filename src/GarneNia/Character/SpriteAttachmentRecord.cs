using System;

namespace GarneNia.Character
{
	[Serializable]
	[System.Runtime.Serialization.DataContract]
	public class SpriteAttachmentRecord : AbstractAttachmentRecord
	{
		/// <summary>
		/// Carries no data; a plain sprite has no per-player state.
		/// </summary>
		public SpriteAttachmentRecord(SpriteAttachment attachment)
		{
		}
	}
}
