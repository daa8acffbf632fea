/*
 * Shared base for the typed parameter wrappers. Each wrapper holds a serialized constant and an
 * optional link to a state machine parameter, and the constant flag picks which one is used.
 */
using System;
using UnityEngine;

namespace elbeRo.StateMachine.Parameters
{
	[Serializable]
	public class AbstractParameter
	{
		[SerializeField]
		protected SerializedParameter parameter;

		/// <summary>
		/// Starts true, so a new wrapper uses its own constant until the flag is cleared.
		/// </summary>
		[SerializeField]
		protected bool constant = true;

		protected AbstractParameter()
		{
		}

		/// <summary>
		/// Is constant value optional. Cannot be changed at runtime.
		/// </summary>
		public bool IsConstant
		{
			get { return constant; }
			set { constant = value; }
		}

		public SerializedParameter Parameter
		{
			get { return parameter; }
			set { parameter = value; }
		}

		public override string ToString()
		{
			if (parameter != null && !constant)
			{
				return parameter.ToString();
			}

			// In constant mode or without a link, falls back to object.ToString, which gives the
			// type's name.
			return base.ToString();
		}
	}
}
