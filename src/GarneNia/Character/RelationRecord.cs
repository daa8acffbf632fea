/*
 * Uniquely identified record of one character's relation to another as a float; both ends are
 * saved as CharacterRecordRef values and read back through their Record property by From and To.
 */
using System.Runtime.Serialization;
using UnityEngine;
using elbeRo.Serialization;

namespace GarneNia.Character
{
	[System.Serializable]
	[DataContract]
	public class RelationRecord : SerializedUnique
	{
		[SerializeField]
		[DataMember]
		private float relation;

		[SerializeField]
		[DataMember]
		private CharacterRecordRef from = new CharacterRecordRef();

		[SerializeField]
		[DataMember]
		private CharacterRecordRef to = new CharacterRecordRef();

		public RelationRecord(ICharacterRecord from, ICharacterRecord to, float relation = 0f)
		{
			this.from = new CharacterRecordRef(from);
			this.to = new CharacterRecordRef(to);
			this.relation = relation;
		}

		[IgnoreDataMember]
		public ICharacterRecord From
		{
			get
			{
				return from.Record;
			}
		}

		[IgnoreDataMember]
		public ICharacterRecord To
		{
			get
			{
				return to.Record;
			}
		}

		[IgnoreDataMember]
		public float Relation
		{
			get
			{
				return relation;
			}
		}

		public void ChangeRelationship(float value)
		{
			// Adds a delta with no clamping: 0.5 followed by ChangeRelationship(-0.75) gives
			// -0.25; SetRelation replaces the value instead.
			relation += value;
		}

		public void SetRelation(float relation)
		{
			this.relation = relation;
		}
	}

}
