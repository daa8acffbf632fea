/*
 * Sweeps a box from center along direction on state entry, and on each update while everyFrame is
 * set, storing every RaycastHit along the sweep as an array in hits.
 */
using elbeRo.StateMachine.Parameters;
using UnityEngine;

namespace elbeRo.StateMachine.Actions.Physics
{
	[AddComponentMenu("Physics/Physics: BoxCastAll")]
	[HelpURL("https://docs.unity3d.com/ScriptReference/Physics.BoxCastAll.html")]
	public sealed class BoxCastAll : SerializedAction, IStateMachineAction
	{
		#region Fields exposed in Inspector.
		[SerializeField] private Vector3Parameter center;
		[SerializeField] private Vector3Parameter halfExtend;
		[SerializeField] private Vector3Parameter direction;
		[SerializeField] private QuaternionParameter orientation;
		[SerializeField] private QueryTriggerInteraction queryTrigger = QueryTriggerInteraction.UseGlobal;
		[SerializeField] private bool everyFrame;
		[SerializeField, Parameter(AllowedType = ParameterAttribute.Type.ParameterReference), Tooltip("The result is an array of RaycastHits")] private InstanceParameter hits;
		[SerializeField] private FloatParameter maxDistance = float.PositiveInfinity;
		/// <summary>
		/// -1 sets every bit, so by default every layer takes part in the query.
		/// </summary>
		[SerializeField] private LayerMask layerMask = -1;
		#endregion

		#region Internal Actions
		public override void OnStateEnter()
		{
			base.OnStateEnter();

			PerformBoxCast();
		}

		public override void OnStateUpdated()
		{
			base.OnStateUpdated();

			if (everyFrame)
				PerformBoxCast();
		}
		#endregion

		#region Methods.
		private void PerformBoxCast()
		{
			// BoxCastAll returns a new array on each call, empty when nothing is hit and in no
			// guaranteed order, so sort by distance if the nearest hit matters.
			hits.Value = UnityEngine.Physics.BoxCastAll(center, halfExtend, direction, orientation, maxDistance, layerMask.value, queryTrigger);
		}
		#endregion
	}
}
