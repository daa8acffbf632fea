using System;
using elbeRo.General;
using elbeRo.UI.Transition;
using elbeRo.UI.UGUI;
using UnityEngine;

namespace elbeRo.UI.Window
{
	/// <summary>
	/// A full screen of the UI. The MenuManager activates one menu at a time by its game object's
	/// name; activation and deactivation play the transitions below the menu.
	/// </summary>
	public class Menu : CachedMonoBehaviour, IWindow, ITransitionContainer
	{
		private AbstractTransition[] transitions;
		private int pendingId;

		public event Action<IWindow> OnActivationCompleted = delegate { };

		public event Action<IWindow> OnDeactivationCompleted = delegate { };

		/// <summary>
		/// True while the menu plays its activation or deactivation.
		/// </summary>
		public bool IsPending { get; private set; }

		public UnityEngine.Object Object
		{
			get { return gameObject; }
		}

		public AbstractTransition[] Transitions
		{
			get
			{
				if (transitions == null)
				{
					transitions = GetComponentsInChildren<AbstractTransition>(true);
				}

				return transitions;
			}
		}

		/// <summary>
		/// Shows the menu and plays its transitions in; onComplete runs when they are done.
		/// </summary>
		public virtual void Activate(Action onComplete = null)
		{
			int id = ++pendingId;
			IsPending = true;
			cachedGameObject.SetActive(true);
			this.TweenIn(() =>
			{
				if (id == pendingId)
				{
					IsPending = false;
					OnActivationCompleted(this);
					if (onComplete != null)
					{
						onComplete();
					}
				}
			});
		}

		/// <summary>
		/// Plays the transitions out, then hides the menu; onComplete runs after that.
		/// </summary>
		public virtual void Deactivate(Action onComplete = null)
		{
			int id = ++pendingId;
			IsPending = true;
			this.TweenOut(() =>
			{
				if (id == pendingId)
				{
					DeactivateImmediately();
					if (onComplete != null)
					{
						onComplete();
					}
				}
			});
		}

		/// <summary>
		/// Shows the menu without transitions.
		/// </summary>
		public virtual void ActivateImmediately()
		{
			pendingId++;
			IsPending = false;
			cachedGameObject.SetActive(true);
			OnActivationCompleted(this);
		}

		/// <summary>
		/// Hides the menu without transitions.
		/// </summary>
		public virtual void DeactivateImmediately()
		{
			pendingId++;
			IsPending = false;
			cachedGameObject.SetActive(false);
			OnDeactivationCompleted(this);
		}

		/// <summary>
		/// Turns input on the menu's controls and event listeners on or off.
		/// </summary>
		public void SetInteractable(bool interactable)
		{
			CanvasGroup canvasGroup = GetComponent<CanvasGroup>();
			if (canvasGroup)
			{
				canvasGroup.interactable = interactable;
			}

			foreach (UGUIEventListener listener in GetComponentsInChildren<UGUIEventListener>(true))
			{
				listener.Interactable = interactable;
			}
		}
	}
}
