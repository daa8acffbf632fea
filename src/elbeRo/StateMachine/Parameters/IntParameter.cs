/*
 * Int wrapper over a serialized constant or a linked parameter, with implicit conversions for int
 * and float in both directions.
 */
using System;
using UnityEngine;

namespace elbeRo.StateMachine.Parameters
{
    [Serializable]
	public sealed class IntParameter : AbstractParameter
	{
		[SerializeField]
		private int value;

		public IntParameter(int value)
		{
			this.value = value;
		}

		/// <summary>
		/// Get/set value.
		/// NOTE: Parameter value overrides constant value.
		/// </summary>
		public int Value
		{
			get
			{
				if (!IsConstant && parameter)
				{
					return parameter.IntValue;
				}

				return value;
			}
			set
			{
				if (!IsConstant && parameter)
				{
					parameter.IntValue = value;
				}

				// Unlike the other wrappers, this setter also stores the value locally, so
				// switching back to constant mode keeps the last write.
				this.value = value;
			}
		}

		public static implicit operator IntParameter(int value)
		{
			return new IntParameter(value);
		}

		public static implicit operator int(IntParameter parameter)
		{
			return parameter.Value;
		}

		public static implicit operator IntParameter(float value)
		{
			// The cast truncates toward zero, so 3.7 gives 3.
			return new IntParameter((int)value);
		}

		public static implicit operator float(IntParameter parameter)
		{
			// Widening to float can round large values: 16777217 becomes 16777216.
			return parameter.Value;
		}
		
		public override string ToString()
		{
			return Value.ToString();
		}
	}
}
