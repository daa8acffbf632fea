/*
 * Quaternion wrapper that chooses between a serialized constant and a linked parameter, with
 * implicit conversions to and from Quaternion.
 */
using System;
using UnityEngine;

namespace elbeRo.StateMachine.Parameters
{
	[Serializable]
	public sealed class QuaternionParameter : AbstractParameter
	{
		/// <summary>
		/// Identity is only the field initializer, and the constructor overwrites it.
		/// </summary>
		[SerializeField]
		private Quaternion value = Quaternion.identity;

		public QuaternionParameter(Quaternion value)
		{
			this.value = value;
		}

		/// <summary>
		/// Get/set value.
		/// NOTE: Parameter value overrides constant value.
		/// </summary>
		public Quaternion Value
		{
			get
			{
				if (!IsConstant && parameter)
				{
					return parameter.QuaternionValue;
				}

				return value;
			}
			set
			{
				if (!IsConstant && parameter)
				{
					// A write reaches a linked parameter only in non-constant mode and is dropped
					// otherwise.
					parameter.QuaternionValue = value;
				}
			}
		}

		public static implicit operator QuaternionParameter(Quaternion value)
		{
			// Lets a field be declared with a plain Quaternion, which produces a wrapper in
			// constant mode.
			return new QuaternionParameter(value);
		}

		public static implicit operator Quaternion(QuaternionParameter parameter)
		{
			return parameter.Value;
		}

		public override string ToString()
		{
			return Value.ToString();
		}
	}
}
