/*
 * Saves the name of the referenced attachment's skin, or null when no reference is set, so
 * ReferenceAttachment can find the real record by skin and slot name.
 */
using UnityEngine;
using System.Runtime.Serialization;
using System;

namespace GarneNia.Character
{
	[System.Serializable]
	[DataContract]
	public class ReferenceAttachmentRecord : AbstractAttachmentRecord
	{
		[SerializeField]
		[DataMember]
		private string skinName;

		public ReferenceAttachmentRecord(ReferenceAttachment attachment)
		{
			skinName = attachment.ReferenceSkin ? attachment.ReferenceSkin.name : null;
		}

		public string SkinName
		{
			get
			{
				return skinName;
			}
		}
	}
}
