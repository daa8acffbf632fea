using System;
using System.Runtime.Serialization;

namespace GarneNia.Character
{
	[Serializable]
	[DataContract]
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
