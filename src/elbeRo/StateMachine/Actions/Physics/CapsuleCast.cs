/*
 * Sweeps a capsule along direction on state entry, and on each update while everyFrame is set,
 * writing the hit flag to hit and the closest RaycastHit to hitInfo; colliders the capsule already
 * overlaps at its start are not reported.
 */
using elbeRo.StateMachine.Parameters;
using UnityEngine;

namespace elbeRo.StateMachine.Actions.Physics
{
	[AddComponentMenu("Physics/Physics: CapsuleCast")]
	[HelpURL("https://docs.unity3d.com/ScriptReference/Physics.CapsuleCast.html")]
	public sealed class CapsuleCast : SerializedAction, IStateMachineAction
	{
		#region Fields exposed in Inspector.
		[SerializeField, Tooltip("The center of the sphere at the start of the capsule.")] private Vector3Parameter point1;
		[SerializeField, Tooltip("The center of the sphere at the end of the capsule.")] private Vector3Parameter point2;
		/// <summary>
		/// The capsule is two spheres of this radius at point1 and point2 joined by a cylinder, so
		/// (0,0,0), (0,2,0) and 0.5 give a capsule 3 units tall.
		/// </summary>
		[SerializeField] private FloatParameter radius;
		[SerializeField] private Vector3Parameter direction;
		[SerializeField] private QueryTriggerInteraction queryTrigger = QueryTriggerInteraction.UseGlobal;
		[SerializeField] private bool everyFrame;
		[SerializeField, Parameter(AllowedType = ParameterAttribute.Type.ParameterReference, Optional = ParameterAttribute.OptionalType.Optional)] private BoolParameter hit = false;
		[SerializeField, Parameter(AllowedType = ParameterAttribute.Type.ParameterReference)] private InstanceParameter hitInfo;
		[SerializeField] private FloatParameter maxDistance = float.PositiveInfinity;
		[SerializeField] private LayerMask layerMask = -1;
		#endregion

		#region Internal Actions
		public override void OnStateEnter()
		{
			base.OnStateEnter();

			PerformCast();
		}

		public override void OnStateUpdated()
		{
			base.OnStateUpdated();

			if (everyFrame)
				PerformCast();
		}
		#endregion

		#region Methods.
		private void PerformCast()
		{
			RaycastHit _hitInfo;

			hit.Value = UnityEngine.Physics.CapsuleCast(point1, point2, radius, direction, out _hitInfo, maxDistance, layerMask.value, queryTrigger);
			// Assigned even on a miss, so read hit before trusting hitInfo.
			hitInfo.Value = _hitInfo;
		}
		#endregion
	}
}
