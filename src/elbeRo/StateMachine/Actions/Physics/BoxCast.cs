/*
 * Sweeps a box from center along direction on state entry, and again on each update while
 * everyFrame is set, writing whether anything was hit into hit and the closest RaycastHit into
 * hitInfo.
 */
using elbeRo.StateMachine.Parameters;
using UnityEngine;

namespace elbeRo.StateMachine.Actions.Physics
{
	[AddComponentMenu("Physics/Physics: BoxCast")]
	[HelpURL("https://docs.unity3d.com/ScriptReference/Physics.BoxCast.html")]
	public sealed class BoxCast : SerializedAction, IStateMachineAction
	{
		#region Fields exposed in Inspector.
		[SerializeField] private Vector3Parameter center;
		/// <summary>
		/// Half the box size on each axis, so (1, 1, 1) sweeps a 2 by 2 by 2 box.
		/// </summary>
		[SerializeField] private Vector3Parameter halfExtend;
		[SerializeField] private Vector3Parameter direction;
		[SerializeField] private QuaternionParameter orientation;
		/// <summary>
		/// UseGlobal defers to the project-wide Physics.queriesHitTriggers setting.
		/// </summary>
		[SerializeField] private QueryTriggerInteraction queryTrigger = QueryTriggerInteraction.UseGlobal;
		[SerializeField] private bool everyFrame;
		[SerializeField, Parameter(AllowedType = ParameterAttribute.Type.ParameterReference, Optional = ParameterAttribute.OptionalType.Optional)] private BoolParameter hit = false;
		[SerializeField, Parameter(AllowedType = ParameterAttribute.Type.ParameterReference)] private InstanceParameter hitInfo;
		[SerializeField] private FloatParameter maxDistance = float.PositiveInfinity;
		/// <summary>
		/// -1 sets every bit, so by default no layer is excluded from the cast.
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
			RaycastHit _hitInfo;

			hit.Value = UnityEngine.Physics.BoxCast(center, halfExtend, direction, out _hitInfo, orientation, maxDistance, layerMask.value, queryTrigger);
			// Assigned even on a miss, so readers should check hit before using hitInfo.
			hitInfo.Value = _hitInfo;
		}
		#endregion
	}
}
