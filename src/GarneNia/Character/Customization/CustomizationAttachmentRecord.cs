/*
 * Saved customization for one slot attachment: the settings asset it was made from and one record
 * per behaviour. The controller edits these records, and the settings use them to rebuild the
 * attachment.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

using UnityEngine;

using GarneNia.Database;

using elbeRo.Database;

namespace GarneNia.Character.Customization
{
	[Serializable]
	[DataContract]
	public class CustomizationAttachmentRecord : AbstractAttachmentRecord
	{
		[SerializeField][DataMember]
		private AssetRef<CustomizationSettings> settings;
		public CustomizationSettings Settings { get { return settings; } }

		[SerializeField][DataMember]
		private List<AbstractCustomizationBehaviourRecord> behaviourRecords = new List<AbstractCustomizationBehaviourRecord>();
		public int NumBehaviours
		{
			get { return behaviourRecords.Count; }
		}

		/// <summary>
		/// Records are added in the settings' behaviour order at creation, so index i matches
		/// behaviour i only while that order stays the same.
		/// </summary>
		public CustomizationAttachmentRecord(CustomizationAttachment attachment, CustomizationSettings settings)
		{
			this.settings = settings;
			for (int i = 0; i < settings.GetBehaviourCount(); i++)
			{
				var behaviour = settings.GetBehaviourAt(i);
				behaviourRecords.Add(behaviour.CreateRecord());
			}
		}

		public AbstractCustomizationBehaviourRecord GetBehaviourAt(int index)
		{
			return behaviourRecords[index];
		}

		/// <summary>
		/// Matches by guid rather than by index. Returns the first record whose BehaviourGuid
		/// equals the behaviour's Id, or false with a null record.
		/// </summary>
		public bool TryGetBehaviourRecord(AbstractCustomizationBehaviour behaviour, out AbstractCustomizationBehaviourRecord behaviourRecord)
		{
			behaviourRecord = null;
			for (int i = 0; i < NumBehaviours; ++i)
			{
				var record = behaviourRecords[i];
				if (record.BehaviourGuid == behaviour.Id)
				{
					behaviourRecord = record;
					return true;
				}
			}
			return false;
		}
	}
}
