/*
 * Base for conditions about one modal dialog. On state entry it resolves the stored type name and
 * asks MenuManager for that dialog's GameObject. When the GameObject is found, it also fetches the
 * IModalDialog component for subclasses.
 */
using UnityEngine;

namespace elbeRo.StateMachine.Conditions.UI
{
	using System;
	using Attributes;
	using Singleton;
	using elbeRo.UI.Window;

	/// <summary>
	/// Abstract dialog condition.
	/// </summary>
	public abstract class AbstractDialogCondition : AbstractUICondition
	{
		[SerializeField]
		[WindowField(typeof(IModalDialog))]
		private string shortTypeName;

		[SerializeField]
		[HideInInspector]
		private string fullTypeName;

		protected IModalDialog dialogInstance;
		protected GameObject dialogGameObject;

		public override void OnStateEntered()
		{
			base.OnStateEntered();

			if (MenuManager.Instance)
			{
				// Resolves through the hidden full name. Type.GetType returns null for a name it
				// cannot find, and that skips the lookup.
				var dialogType = Type.GetType(fullTypeName);
				if (dialogType != null)
				{
					dialogGameObject = MenuManager.Instance.GetModalDialog(dialogType);
					if (dialogGameObject)
					{
						dialogInstance = dialogGameObject.GetComponent(typeof(IModalDialog)) as IModalDialog;
					}
				}
			}
		}
	}
}
