using elbeRo.StateMachine.Parameters;
using UnityEngine;

namespace elbeRo.StateMachine.Actions.GameObject
{
	/// <summary>
	/// An action on a game object given by a parameter.
	/// </summary>
	public abstract class AbstractGameObjectAction : SerializedAction
	{
		[SerializeField]
		[Parameter(AllowedType = ParameterAttribute.Type.ParameterReference)]
		private GameObjectParameter gameObject = (UnityEngine.GameObject)null;

		public UnityEngine.GameObject GameObject
		{
			get { return gameObject.Value; }
		}
	}
}
