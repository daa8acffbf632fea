/*
 * Float wrapper that switches between a serialized constant and a linked parameter, with implicit
 * conversions for float and int in both directions.
 */
using System;
using UnityEngine;

namespace elbeRo.StateMachine.Parameters
{
	[Serializable]
	public sealed class FloatParameter : AbstractParameter
	{
		[SerializeField]
		private float value;

		public FloatParameter(float value)
		{
			this.value = value;
		}

		/// <summary>
		/// Get/set value.
		/// NOTE: Parameter value overrides constant value.
		/// </summary>
		public float Value
		{
			get
			{
				if (!IsConstant && parameter)
				{
					return parameter.FloatValue;
				}

				return value;
			}
			set
			{
				if (!IsConstant && parameter)
				{
					// Only the linked parameter is written, and the constant stays untouched.
					parameter.FloatValue = value;
				}
			}
		}

		public static implicit operator FloatParameter(float value)
		{
			return new FloatParameter(value);
		}

		public static implicit operator float(FloatParameter parameter)
		{
			return parameter.Value;
		}

        public static implicit operator FloatParameter(int value)
        {
            // The int widens to float, which is exact for small values such as 7 but rounds large
            // ones: 16777217 becomes 16777216.
            return new FloatParameter(value);
        }

        public static implicit operator int(FloatParameter parameter)
        {
            // The cast truncates toward zero, so 2.9 gives 2 and -2.9 gives -2.
            return (int)parameter.Value;
        }

        public override string ToString()
		{
			return Value.ToString();
		}
	}
}
