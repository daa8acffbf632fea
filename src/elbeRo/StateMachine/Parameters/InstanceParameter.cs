/*
 * Wraps an arbitrary object kept in a linked parameter. It ignores the constant flag and has no
 * value of its own, so when unlinked it reads null and drops writes.
 */
using System;

namespace elbeRo.StateMachine.Parameters
{
	[Serializable]
	public sealed class InstanceParameter : AbstractParameter
	{
		public object Value
		{
			get
			{
				if (parameter)
				{
					return parameter.InstanceValue;
				}
				return null;
			}
			set
			{
				if (parameter)
				{
					parameter.InstanceValue = value;
				}
			}
		}

		public override string ToString()
		{
			// Gives "null" when no value is linked.
			object value = Value;
			return value != null ? value.ToString() : "null";
		}
	}
}
