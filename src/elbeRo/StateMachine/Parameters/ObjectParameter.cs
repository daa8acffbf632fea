/*
 * Wrapper for any UnityEngine.Object reference. The reference comes from the serialized field in
 * constant mode and from the linked parameter's object slot otherwise.
 */
using System;
using UnityEngine;

namespace elbeRo.StateMachine.Parameters
{
	[Serializable]
	public sealed class ObjectParameter : AbstractParameter
	{
		[SerializeField]
		private UnityEngine.Object value;

		private ObjectParameter(UnityEngine.Object value)
		{
			this.value = value;
		}

		/// <summary>
		/// Get/set value.
		/// NOTE: Parameter value overrides constant value.
		/// </summary>
		public UnityEngine.Object Value
		{
			get
			{
				if (!IsConstant && parameter)
				{
					return parameter.ObjectValue;
				}

				return value;
			}
			set
			{
				if (!IsConstant && parameter)
				{
					// Forwarded only when linked and not constant. The serialized reference is
					// never changed here.
					parameter.ObjectValue = value;
				}
			}
		}

		public static implicit operator ObjectParameter(UnityEngine.Object value)
		{
			return new ObjectParameter(value);
		}

		public static implicit operator UnityEngine.Object(ObjectParameter parameter)
		{
			return parameter.Value;
		}

		public override string ToString()
		{
			UnityEngine.Object current = Value;
			// Unity's overloaded equality treats a destroyed object as null, so a destroyed object
			// also prints "null".
			return current != null ? current.ToString() : "null";
		}
	}
}
