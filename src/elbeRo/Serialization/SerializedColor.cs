namespace elbeRo.Serialization
{
	using System;
	using System.Runtime.Serialization;
	using UnityEngine;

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
			this.r = value.r;
			this.g = value.g;
			this.b = value.b;
			this.a = value.a;
		}

		public Color ToColor()
		{
			return new Color(this.r, this.g, this.b, this.a);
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
