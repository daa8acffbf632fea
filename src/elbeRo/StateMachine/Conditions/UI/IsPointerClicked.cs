/*
 * Passes once the chosen UI object has been clicked since state entry, by listening for pointer
 * clicks from entry until exit.
 */
using UnityEngine;

namespace elbeRo.StateMachine.Conditions.UI
{
	using Parameters;
	using elbeRo.UI.UGUI;

	[AddComponentMenu("UI/UI: Is Pointer Clicked")]
	public sealed class IsPointerClicked : AbstractUICondition
	{
		[SerializeField]
		private GameObjectParameter gameObject;

		private bool isValid;

		public override void OnStateEntered()
		{
			base.OnStateEntered();

			isValid = false;

			// The cast goes through the parameter's implicit conversion, so the object can come
			// from a linked state machine parameter.
			UGUIEventListener.Get((GameObject)gameObject).onPointerClick += HandlePointerClickEvent;
		}

		public override void OnStateExit()
		{
			UGUIEventListener.Get((GameObject)gameObject).onPointerClick -= HandlePointerClickEvent;

			base.OnStateExit();
		}

		public override bool Validate()
		{
			return isValid;
		}

		private void HandlePointerClickEvent(GameObject button)
		{
			isValid = true;
		}
	}
}
