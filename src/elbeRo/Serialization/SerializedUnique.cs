using System;
using System.Runtime.Serialization;
using UnityEngine;

namespace elbeRo.Serialization
{
	/// <summary>
	/// A serializable object with a Guid made once at creation and kept through saving and loading;
	/// the Guid is the key runtime databases find records by.
	/// </summary>
	[Serializable]
	[DataContract]
	public abstract class SerializedUnique : ISerializedUnique
	{
		[SerializeField]
		[DataMember]
		private string guid;

		protected SerializedUnique()
		{
			guid = System.Guid.NewGuid().ToString();
		}

		/// <summary>
		/// The unique id of this object.
		/// </summary>
		[IgnoreDataMember]
		public string Guid
		{
			get
			{
				return guid;
			}
		}

		/// <summary>
		/// True for an existing object.
		/// </summary>
		public static implicit operator bool(SerializedUnique unique)
		{
			return unique != null;
		}
	}
}
