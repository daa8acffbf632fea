using System;
using elbeRo.Singleton;
using elbeRo.UI.Transition;
using elbeRo.UI.UGUI;
using UnityEngine;

namespace elbeRo.UI.Window
{
	/// <summary>
	/// A dialog over the menus, one instance of each type. ShowInternal shows it and plays its
	/// transitions in; Hide plays them out, hides it and then calls the on-hide callback given to
	/// the show and the one given to the hide.
	/// </summary>
	public abstract class AbstractModalDialog<T> : MonoBehaviourSingleton<T>, IModalDialog, ITransitionContainer
		where T : MonoBehaviour, ISingleton, IModalDialog
	{
		[SerializeField]
		private bool useBackButton = true;

		/// <summary>
		/// Called once when the dialog has hidden after a show; ShowInternal sets it.
		/// </summary>
		protected Action onHide;

		private AbstractTransition[] transitions;
		private bool shown;
		private int pendingId;

		public event Action<IWindow> OnActivationCompleted = delegate { };

		public event Action<IWindow> OnDeactivationCompleted = delegate { };

		/// <summary>
		/// True while the dialog plays its show or hide.
		/// </summary>
		public bool IsPending { get; protected set; }

		/// <summary>
		/// True from the start of a hide on, and while the dialog is hidden.
		/// </summary>
		public bool IsHiding
		{
			get { return !shown; }
		}

		/// <summary>
		/// True while the dialog is on screen, its hide transition included.
		/// </summary>
		public bool IsActive
		{
			get { return cachedGameObject.activeInHierarchy; }
		}

		/// <summary>
		/// Whether the back key closes the dialog.
		/// </summary>
		public bool UseBackButton
		{
			get { return useBackButton; }
		}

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
		/// Hides the dialog: onComplete runs after it is hidden, after the on-hide callback of the
		/// show. False when it was not shown.
		/// </summary>
		public virtual bool Hide(Action onComplete = null)
		{
			if (!shown)
			{
				if (onComplete != null)
				{
					onComplete();
				}

				return false;
			}

			shown = false;
			IsPending = true;
			int id = ++pendingId;
			this.TweenOut(() =>
			{
				if (id == pendingId)
				{
					Deactivated();
					if (onComplete != null)
					{
						onComplete();
					}
				}
			});

			return true;
		}

		/// <summary>
		/// Marks the dialog's data for a refresh.
		/// </summary>
		public virtual void UpdateData()
		{
		}

		/// <summary>
		/// Turns input on the dialog's controls and event listeners on or off.
		/// </summary>
		public virtual void SetInteractable(bool interactable)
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

		/// <summary>
		/// Shows the dialog on top of the others and plays its transitions in. onHide runs when
		/// the dialog has hidden again, onCompleted when the show is done. False when it was
		/// shown already (its data is refreshed then).
		/// </summary>
		protected virtual bool ShowInternal(Action onHide = null, Action onCompleted = null)
		{
			bool wasShown = shown;
			shown = true;
			this.onHide = onHide;
			IsPending = true;
			int id = ++pendingId;

			cachedTransform.SetAsLastSibling();
			cachedGameObject.SetActive(true);
			UpdateData();

			this.TweenIn(() =>
			{
				if (id == pendingId)
				{
					IsPending = false;
					OnActivationCompleted(this);
					if (onCompleted != null)
					{
						onCompleted();
					}
				}
			});

			return !wasShown;
		}

		/// <summary>
		/// Hides the dialog at once, without transitions.
		/// </summary>
		protected virtual void HideImmediately()
		{
			if (shown || IsPending)
			{
				shown = false;
				pendingId++;
				Deactivated();
			}
		}

		/// <summary>
		/// What the back key and the close button do: hide.
		/// </summary>
		protected virtual void PerformDefaultAction()
		{
			Hide();
		}

		protected virtual void Update()
		{
		}

		private void Deactivated()
		{
			cachedGameObject.SetActive(false);
			IsPending = false;
			OnDeactivationCompleted(this);

			Action hidden = onHide;
			onHide = null;
			if (hidden != null)
			{
				hidden();
			}
		}
	}
}
