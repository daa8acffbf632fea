/*
 * Binds a token to one typed parameter field and exposes it through the untyped Parameter
 * property; assigning a parameter of another type stores null.
 */
using elbeRo.StateMachine.Parameters;
using UnityEngine;

namespace StoryTime.StoryStateMachine
{
	public abstract class AbstractToken<T> : SerializedToken where T : AbstractParameter
	{
		[SerializeField]
		protected T parameter;

		public override AbstractParameter Parameter
		{
			get
			{
				return parameter;
			}
			set
			{
				parameter = value as T;
			}
		}
	}
}
