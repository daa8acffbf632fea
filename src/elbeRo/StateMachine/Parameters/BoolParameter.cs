/*
 * Bool wrapper that reads the linked parameter when not constant and its own serialized value
 * otherwise.
 */
using System;
using UnityEngine;

namespace elbeRo.StateMachine.Parameters
{
	[Serializable]
	public sealed class BoolParameter : AbstractParameter
	{
		[SerializeField]
		private bool value;

		private BoolParameter(bool value)
		{
			this.value = value;
		}

		/// <summary>
		/// Get/set value.
		/// NOTE: Parameter value overrides constant value.
		/// </summary>
		public bool Value
		{
			get
			{
				if (!IsConstant && parameter)
				{
					return parameter.BoolValue;
				}

				return value;
			}
			set
			{
				// Writes reach only the linked parameter. In constant mode or without a link, the
				// serialized value is left as it is.
				if (!IsConstant && parameter)
				{
					parameter.BoolValue = value;
				}
			}
		}

		public static implicit operator BoolParameter(bool value)
		{
			// Lets a field be initialized with a plain bool, as in = true, which gives a wrapper
			// in constant mode.
			return new BoolParameter(value);
		}

		public static implicit operator bool(BoolParameter parameter)
		{
			return parameter.Value;
		}

		public override string ToString()
		{
			return Value.ToString();
		}
	}
}
