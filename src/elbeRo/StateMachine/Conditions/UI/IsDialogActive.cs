/*
 * Checks whether the dialog found at state entry matches the serialized shown-or-hidden setting.
 */
using UnityEngine;

namespace elbeRo.StateMachine.Conditions.UI
{
	using Singleton;

	[AddComponentMenu("UI/UI: Is Dialog Active")]
	public sealed class IsDialogActive : AbstractDialogCondition
	{
		[SerializeField]
		private bool active = true;

		public override bool Validate()
		{
			if (dialogGameObject)
			{
				if (dialogInstance != null)
				{
					// A pending dialog never passes. Otherwise active true needs the dialog not
					// hiding, and active false needs it hiding.
					return !dialogInstance.IsPending && (!dialogInstance.IsHiding == active);
				}
				return dialogGameObject.activeInHierarchy == active;
			}
			return base.Validate();
		}
	}
}
