/*
 * Holds a Color as four DataMember floats so a DataContract record can store it. The implicit
 * operators convert both ways, so a Color can be assigned to a SerializedColor field and read back
 * without calling ToColor.
 */
using System;
using System.Runtime.Serialization;
using UnityEngine;

namespace elbeRo.Serialization
{
	/// <summary>
	/// A color in a form the DataContract serializer writes.
	/// </summary>
	[Serializable]
	[DataContract]
	public struct SerializedColor
	{
		[DataMember]
		public float r;

		[DataMember]
		public float g;

		[DataMember]
		public float b;

		[DataMember]
		public float a;

		public SerializedColor(Color value)
		{
			r = value.r;
			g = value.g;
			b = value.b;
			a = value.a;
		}

		public Color ToColor()
		{
			return new Color(r, g, b, a);
		}

		public static implicit operator SerializedColor(Color value)
		{
			return new SerializedColor(value);
		}

		public static implicit operator Color(SerializedColor value)
		{
			return value.ToColor();
		}
	}
}
