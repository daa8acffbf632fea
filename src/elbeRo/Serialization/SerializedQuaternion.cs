/*
 * Holds a Quaternion as four DataMember floats so DataContract records can store it. Only the
 * conversion into this struct is implicit, so reading the rotation back needs ToQuaternion.
 */
using System;
using System.Runtime.Serialization;
using UnityEngine;

namespace elbeRo.Serialization
{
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
			x = value.x;
			y = value.y;
			z = value.z;
			w = value.w;
		}

		public Quaternion ToQuaternion()
		{
			return new Quaternion(x, y, z, w);
		}

		public static implicit operator SerializedQuaternion(Quaternion value)
		{
			return new SerializedQuaternion(value);
		}
	}
}
