using System;
using System.Collections.Generic;
using elbeRo.EventSystems;
using elbeRo.EventSystems.Events;
using elbeRo.Singleton;
using UnityEngine;

namespace elbeRo.UI.Window
{
	/// <summary>
	/// Owns the menus and modal dialogs below it and finds them by game object name or type. One
	/// menu is current; activating another one keeps the current in the navigation history, which
	/// the back key walks back while no dialog is shown.
	/// </summary>
	public class MenuManager : MonoBehaviourSingleton<MenuManager>
	{
		private readonly Stack<Menu> history = new Stack<Menu>();
		private Menu current;

		/// <summary>
		/// True while any dialog is on screen.
		/// </summary>
		public bool IsAnyDialogActive
		{
			get
			{
				foreach (IModalDialog dialog in GetComponentsInChildren<IModalDialog>(true))
				{
					if (dialog.IsActive)
					{
						return true;
					}
				}

				return false;
			}
		}

		/// <summary>
		/// The menu of that name, or null.
		/// </summary>
		public Menu GetMenu(string name)
		{
			foreach (Menu menu in GetComponentsInChildren<Menu>(true))
			{
				if (menu.name == name)
				{
					return menu;
				}
			}

			return null;
		}

		/// <summary>
		/// Makes the named menu the current one. The menu that was current is kept in the
		/// navigation history and, as the type says, stays (None), plays its deactivation
		/// (Deactivate) or is hidden at once (Hide).
		/// </summary>
		public void ActivateMenu(string name, Action onComplete = null, MenuDeactivationType deactivationType = MenuDeactivationType.Deactivate)
		{
			Menu menu = GetMenu(name);
			if (!menu)
			{
				Debug.LogError("MenuManager: there is no menu named " + name);
				return;
			}

			if (!current)
			{
				// The first time, the current menu is the one the scene shows.
				foreach (Menu shown in GetComponentsInChildren<Menu>(true))
				{
					if (shown != menu && shown.gameObject.activeSelf)
					{
						current = shown;
						break;
					}
				}
			}

			if (current && current != menu)
			{
				history.Push(current);
			}

			Switch(menu, deactivationType, onComplete);
		}

		/// <summary>
		/// Plays the named menu's deactivation.
		/// </summary>
		public void DeactivateMenu(string name)
		{
			Menu menu = GetMenu(name);
			if (menu)
			{
				Forget(menu);
				menu.Deactivate();
			}
		}

		/// <summary>
		/// Hides the named menu at once.
		/// </summary>
		public void DeactivateMenuImmediately(string name)
		{
			Menu menu = GetMenu(name);
			if (menu)
			{
				Forget(menu);
				menu.DeactivateImmediately();
			}
		}

		/// <summary>
		/// Forgets the menus to go back to.
		/// </summary>
		public void ClearNavigationHistory()
		{
			history.Clear();
		}

		/// <summary>
		/// The dialog whose game object has that name, or null.
		/// </summary>
		public IModalDialog GetModalDialog(string name)
		{
			foreach (IModalDialog dialog in GetComponentsInChildren<IModalDialog>(true))
			{
				if (dialog.Object.name == name)
				{
					return dialog;
				}
			}

			return null;
		}

		/// <summary>
		/// The game object of the dialog of that type, or null.
		/// </summary>
		public GameObject GetModalDialog(Type type)
		{
			foreach (IModalDialog dialog in GetComponentsInChildren<IModalDialog>(true))
			{
				if (type.IsInstanceOfType(dialog))
				{
					return (GameObject)dialog.Object;
				}
			}

			return null;
		}

		/// <summary>
		/// The dialog of type T, or null.
		/// </summary>
		public T GetModalDialog<T>()
			where T : class
		{
			foreach (IModalDialog dialog in GetComponentsInChildren<IModalDialog>(true))
			{
				if (dialog is T)
				{
					return dialog as T;
				}
			}

			return null;
		}

		protected virtual void Update()
		{
			// The back key goes to the previous menu; a shown dialog handles the key itself.
			if (UnityEngine.Input.GetKeyUp(KeyCode.Escape) && history.Count > 0 && !IsAnyDialogActive)
			{
				Switch(history.Pop(), MenuDeactivationType.Deactivate, null);
			}
		}

		private void Switch(Menu menu, MenuDeactivationType deactivationType, Action onComplete)
		{
			Menu previous = current;
			current = menu;

			if (previous && previous != menu)
			{
				if (deactivationType == MenuDeactivationType.Deactivate)
				{
					previous.Deactivate();
				}
				else if (deactivationType == MenuDeactivationType.Hide)
				{
					previous.DeactivateImmediately();
				}
			}

			menu.Activate(onComplete);
			EventSystem.Instance.SendEvent<MenuSwitchEvent>(e => e.Menu = menu);
		}

		private void Forget(Menu menu)
		{
			if (current == menu)
			{
				current = null;
			}
		}
	}
}
