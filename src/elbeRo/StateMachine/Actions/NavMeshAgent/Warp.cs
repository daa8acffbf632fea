/*
 * On state entry, after the base entry logic, teleports the Agent supplied by
 * AbstractNavMeshAgentAction to targetPosition as it reads at that moment.
 */
using elbeRo.StateMachine.Parameters;
using UnityEngine;

namespace elbeRo.StateMachine.Actions.NavMeshAgent
{
	[AddComponentMenu("NavMeshAgent/NavMeshAgent: Warp")]
	public sealed class Warp : AbstractNavMeshAgentAction
	{
		[SerializeField] private Vector3Parameter targetPosition;

		public override void OnStateEnter()
		{
			base.OnStateEnter();

			Agent.Warp(targetPosition);
		}
	}
}
