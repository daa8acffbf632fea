/*
 * Refers to a record by its guid: only the guid is serialized, and the record is found through
 * FindRecord on first read and cached. Setting Record stores its guid; setting Guid clears the
 * cache so the next read looks up again.
 */
using elbeRo.Serialization;
using System;
using System.Runtime.Serialization;
using UnityEngine;

namespace GarneNia.Database
{
	[Serializable]
	[DataContract]
	public abstract class AbstractRecordRef<T> where T : ISerializedUnique
	{
		[SerializeField]
		[DataMember]
		private string guid;

		[NonSerialized]
		[IgnoreDataMember]
		private T record;

		protected abstract T FindRecord(string guid);

		public AbstractRecordRef(T record)
		{
			Record = record;
		}

		public AbstractRecordRef(string guid)
		{
			Guid = guid;
		}

		public AbstractRecordRef()
		{
		}

		[IgnoreDataMember]
		public T Record
		{
			get
			{
				// A failed lookup leaves the cache empty, so each later read searches and logs
				// again.
				if (record == null && guid != null)
				{
					record = FindRecord(guid);
					if (record == null)
						Debug.LogError("RecordRef: Record of type (" + typeof(T) + ") with guid " + guid + " not found");
				}
				return record;
			}
			set
			{
				if (value == null)
				{
					record = default(T);
					guid = null;
				}
				else
				{
					record = value;
					guid = record.Guid;
				}
			}
		}

		[IgnoreDataMember]
		public string Guid
		{
			get
			{
				return guid;
			}
			set
			{
				guid = value;
				record = default(T);
			}
		}

		public override bool Equals(object obj)
		{
			var refObj = obj as AbstractRecordRef<T>;
			if (refObj != null)
			{
				// base.Equals is reference equality, so two refs holding the same guid are not
				// equal.
				return base.Equals(obj);
			}
			return false;
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		public bool Equals(AbstractRecordRef<T> reference)
		{
			return base.Equals(reference);
		}
	}
}
