/*
 * Checks a named menu's active state against a setting that can be linked to a state machine
 * parameter.
 */
using UnityEngine;

namespace elbeRo.StateMachine.Conditions.UI
{
	using Parameters;
	using Singleton;
	using elbeRo.UI.Window;

	[AddComponentMenu("UI/UI: Is Menu Active")]
	public sealed class IsMenuActive : AbstractMenuCondition
	{
		[SerializeField]
		private BoolParameter active = true;

		public override bool Validate()
		{
			if (MenuManager.Instance)
			{
				var menu = MenuManager.Instance.GetMenu(menuName);

				// NOTE: If the menu cannot be found, assume its false
				if (menu)
				{
					// A pending menu never passes in either mode. Otherwise its hierarchy activity
					// must equal the setting.
					return !menu.IsPending && (menu.gameObject.activeInHierarchy == active.Value);
				}
			}
			return base.Validate();
		}
	}
}
