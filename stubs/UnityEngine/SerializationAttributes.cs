// Stand-in of the Unity engine (not the engine): the attributes that rule what is serialized.
namespace UnityEngine
{
	using System;

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute { }

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class HideInInspector : Attribute { }
}

namespace UnityEngine.Serialization
{
	using System;

	[AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
	public class FormerlySerializedAsAttribute : Attribute
	{
		public FormerlySerializedAsAttribute(string oldName) { this.oldName = oldName; }

		public string oldName { get; private set; }
	}
}
