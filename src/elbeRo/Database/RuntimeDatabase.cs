using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.Serialization;
using elbeRo.Serialization;
using UnityEngine;

namespace elbeRo.Database
{
	/// <summary>
	/// The saved list of records of one kind, unique by Guid.
	/// </summary>
	[Serializable]
	[DataContract]
	public class RuntimeDatabase<T> : IRuntimeDatabase<T> where T : ISerializedUnique
	{
		[SerializeField]
		[DataMember]
		private List<T> records = new List<T>();

		public RuntimeDatabase()
		{
		}

		public RuntimeDatabase(RuntimeDatabase<T> rhs)
		{
			records = new List<T>(rhs.records);
		}

		/// <summary>
		/// False when a record with the same Guid is held already.
		/// </summary>
		public bool Add(T record)
		{
			if (record == null || Records.Exists(r => r.Guid == record.Guid))
			{
				return false;
			}
			Records.Add(record);
			return true;
		}

		public bool Remove(T record)
		{
			return Records.Remove(record);
		}

		public T FindFirst(Predicate<T> predicate)
		{
			return Records.Find(predicate);
		}

		public List<T> FindAll(Predicate<T> predicate)
		{
			return Records.FindAll(predicate);
		}

		public T[] ToArray()
		{
			return Records.ToArray();
		}

		public IEnumerator<T> GetEnumerator()
		{
			return Records.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}

		/// <summary>
		/// A deserializer may leave the list unset.
		/// </summary>
		private List<T> Records
		{
			get { return records ?? (records = new List<T>()); }
		}
	}
}
