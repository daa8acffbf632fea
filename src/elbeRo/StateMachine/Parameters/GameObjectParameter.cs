/*
 * GameObject wrapper that reads either its serialized reference or the linked parameter's object
 * value, with implicit conversions to and from GameObject.
 */
using System;
using UnityEngine;

namespace elbeRo.StateMachine.Parameters
{
	[Serializable]
	public sealed class GameObjectParameter : AbstractParameter
	{
		[SerializeField]
		private GameObject value;

		private GameObjectParameter(GameObject value)
		{
			this.value = value;
		}

		/// <summary>
		/// Get/set value.
		/// NOTE: Parameter value overrides constant value.
		/// </summary>
		public GameObject Value
		{
			get
			{
				if (!IsConstant && parameter)
				{
					// Because of the as cast, a linked object of any other type reads as null.
					return parameter.ObjectValue as GameObject;
				}

				return value;
			}
			set
			{
				if (!IsConstant && parameter)
				{
					// Writes go only to the linked parameter's object slot.
					parameter.ObjectValue = value;
				}
			}
		}

		public static implicit operator GameObjectParameter(GameObject value)
		{
			return new GameObjectParameter(value);
		}

		public static implicit operator GameObject(GameObjectParameter parameter)
		{
			return parameter.Value;
		}

		public override string ToString()
		{
			// Returns "null" when Value is null.
			GameObject current = Value;
			// The comparison uses Unity's overloaded equality, so a destroyed object also prints
			// as "null".
			return current != null ? current.ToString() : "null";
		}
	}
}
