/*
 * Passes when MenuManager's any-dialog-active flag equals the setting, so clearing the setting
 * makes it pass while no dialog is reported active.
 */
using UnityEngine;

namespace elbeRo.StateMachine.Conditions.UI
{
	using Parameters;
	using Singleton;
	using elbeRo.UI.Window;

	[AddComponentMenu("UI/UI: Is Any Dialog Active")]
	public sealed class IsAnyDialogActive : AbstractUICondition
	{
		[SerializeField]
		private bool active = true;

		public override bool Validate()
		{
			return MenuManager.Instance.IsAnyDialogActive == active;
		}
	}
}
