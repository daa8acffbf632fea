namespace elbeRo.Serialization
{
	using System;
	using System.Runtime.Serialization;
	using UnityEngine;

	/// <summary>
	/// A rotation in a form the DataContract serializer writes.
	/// </summary>
	[Serializable]
	[DataContract]
	public struct SerializedQuaternion
	{
		[DataMember]
		public float x;

		[DataMember]
		public float y;

		[DataMember]
		public float z;

		[DataMember]
		public float w;

		public SerializedQuaternion(Quaternion value)
		{
			this.x = value.x;
			this.y = value.y;
			this.z = value.z;
			this.w = value.w;
		}

		public Quaternion ToQuaternion()
		{
			return new Quaternion(this.x, this.y, this.z, this.w);
		}

		public static implicit operator SerializedQuaternion(Quaternion value)
		{
			return new SerializedQuaternion(value);
		}
	}
}
