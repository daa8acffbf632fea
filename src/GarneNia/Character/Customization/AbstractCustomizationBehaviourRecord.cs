/*
 * Saved state for one customization behaviour, linked to it only by the behaviour's Id copied at
 * construction; CustomizationAttachmentRecord looks records up by that guid.
 */
using System;
using System.Runtime.Serialization;

using UnityEngine;

using elbeRo.Serialization;
using elbeRo.Exceptions;

namespace GarneNia.Character.Customization
{
	[Serializable]
	[DataContract]
	public abstract class AbstractCustomizationBehaviourRecord : SerializedUnique
	{
		[SerializeField][DataMember]
		private string behaviourGuid;
		[IgnoreDataMember]
		public string BehaviourGuid { get { return behaviourGuid; } }

		public AbstractCustomizationBehaviourRecord(AbstractCustomizationBehaviour behaviour)
		{
			this.behaviourGuid = behaviour.Id;
		}
	}
}
