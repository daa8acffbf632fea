/*
 * Color wrapper over either a constant or a linked parameter, with implicit conversions to and
 * from Color.
 */
using System;
using UnityEngine;

namespace elbeRo.StateMachine.Parameters
{
	[Serializable]
	public sealed class ColorParameter : AbstractParameter
	{
		[SerializeField]
		private Color value = Color.black;

		public ColorParameter(Color value)
		{
			this.value = value;
		}

		/// <summary>
		/// Get/set value.
		/// NOTE: Parameter value overrides constant value.
		/// </summary>
		public Color Value
		{
			get
			{
				if (!IsConstant && parameter)
				{
					return parameter.ColorValue;
				}

				return value;
			}
			set
			{
				if (!IsConstant && parameter)
				{
					// In constant mode or without a link, setting changes nothing.
					parameter.ColorValue = value;
				}
			}
		}

		public static implicit operator ColorParameter(Color value)
		{
			// Converting from a Color builds a wrapper in constant mode, because the constant flag
			// starts true.
			return new ColorParameter(value);
		}

		public static implicit operator Color(ColorParameter parameter)
		{
			return parameter.Value;
		}

		public override string ToString()
		{
			return Value.ToString();
		}
	}
}
