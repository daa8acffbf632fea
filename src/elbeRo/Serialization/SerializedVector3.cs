namespace elbeRo.Serialization
{
	using System;
	using System.Runtime.Serialization;
	using UnityEngine;

	/// <summary>
	/// A 3D vector in a form the DataContract serializer writes.
	/// </summary>
	[Serializable]
	[DataContract]
	public struct SerializedVector3
	{
		[DataMember]
		public float x;

		[DataMember]
		public float y;

		[DataMember]
		public float z;

		public SerializedVector3(Vector3 value)
		{
			this.x = value.x;
			this.y = value.y;
			this.z = value.z;
		}

		public Vector3 ToVector3()
		{
			return new Vector3(this.x, this.y, this.z);
		}

		public static implicit operator SerializedVector3(Vector3 value)
		{
			return new SerializedVector3(value);
		}
	}
}
