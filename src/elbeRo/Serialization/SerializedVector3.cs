using System;
using System.Runtime.Serialization;
using UnityEngine;

namespace elbeRo.Serialization
{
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
			x = value.x;
			y = value.y;
			z = value.z;
		}

		public Vector3 ToVector3()
		{
			return new Vector3(x, y, z);
		}

		public static implicit operator SerializedVector3(Vector3 value)
		{
			return new SerializedVector3(value);
		}
	}
}
