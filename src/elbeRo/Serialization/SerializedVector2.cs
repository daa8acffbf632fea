using System;
using System.Runtime.Serialization;
using UnityEngine;

namespace elbeRo.Serialization
{
	/// <summary>
	/// A 2D vector in a form the DataContract serializer writes.
	/// </summary>
	[Serializable]
	[DataContract]
	public struct SerializedVector2
	{
		[DataMember]
		public float x;

		[DataMember]
		public float y;

		public SerializedVector2(Vector2 value)
		{
			x = value.x;
			y = value.y;
		}

		public Vector2 ToVector2()
		{
			return new Vector2(x, y);
		}

		public static implicit operator SerializedVector2(Vector2 value)
		{
			return new SerializedVector2(value);
		}
	}
}
