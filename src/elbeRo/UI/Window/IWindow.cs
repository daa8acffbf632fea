using System;
using UnityEngine;

namespace elbeRo.UI.Window {

	/// <summary>
	/// Menu state.
	/// </summary>
	public enum MenuState {
		/// <summary>
		/// The deactivated.
		/// </summary>
		Deactivated,
		/// <summary>
		/// The pending deactivation.
		/// </summary>
		PendingDeactivation,
		/// <summary>
		/// The active.
		/// </summary>
		Active,
		/// <summary>
		/// The pending activation.
		/// </summary>
		PendingActivation
	}

	/// <summary>
	/// Menu deactivation type.
	/// </summary>
	public enum MenuDeactivationType {
		/// <summary>
		/// The none.
		/// </summary>
		None,
		/// <summary>
		/// The deactivate.
		/// </summary>
		Deactivate,
		/// <summary>
		/// The hide.
		/// </summary>
		Hide
	}

	/// <summary>
	/// Window.
	/// </summary>
	public interface IWindow {

		/// <summary>
		/// The on activation completed.
		/// </summary>
		event Action<IWindow> OnActivationCompleted;

		/// <summary>
		/// The on deactivation completed.
		/// </summary>
		event Action<IWindow> OnDeactivationCompleted;

		/// <summary>
		/// Gets a value indicating whether this <see cref="IWindow"/> is pending.
		/// </summary>
		/// <value><c>true</c> if is pending; otherwise, <c>false</c>.</value>
		bool IsPending { get; }

		/// <summary>
		/// Gets the object.
		/// </summary>
		/// <value>The object.</value>
		UnityEngine.Object Object { get; }

		/// <summary>
		/// Sets the interactable.
		/// </summary>
		/// <param name="interactable">If set to <c>true</c> interactable.</param>
		void SetInteractable(bool interactable);
	}
}
