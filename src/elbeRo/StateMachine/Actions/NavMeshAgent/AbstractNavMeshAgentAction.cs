using elbeRo.StateMachine.Parameters;
using UnityEngine;

namespace elbeRo.StateMachine.Actions.NavMeshAgent
{
	/// <summary>
	/// An action on the NavMeshAgent of a game object given by a parameter.
	/// </summary>
	public abstract class AbstractNavMeshAgentAction : SerializedAction, IStateMachineAction
	{
		[SerializeField]
		[Parameter(AllowedType = ParameterAttribute.Type.ParameterReference)]
		private GameObjectParameter target = (UnityEngine.GameObject)null;

		protected UnityEngine.AI.NavMeshAgent Agent { get; private set; }

		public override void OnStateEnter()
		{
			base.OnStateEnter();

			Agent = target.Value ? target.Value.GetComponent<UnityEngine.AI.NavMeshAgent>() : null;
		}
	}
}
