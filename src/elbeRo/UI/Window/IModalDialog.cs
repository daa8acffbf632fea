using System;
using UnityEngine;

namespace elbeRo.UI.Window {

	/// <summary>
	/// Modal dialog.
	/// </summary>
	public interface IModalDialog: IWindow {

		/// <summary>
		/// Gets a value indicating whether this instance is hiding.
		/// </summary>
		/// <value><c>true</c> if this instance is hiding; otherwise, <c>false</c>.</value>
		bool IsHiding { get; }

		/// <summary>
		/// Gets a value indicating whether this instance is active.
		/// </summary>
		/// <value><c>true</c> if this instance is active; otherwise, <c>false</c>.</value>
		bool IsActive { get; }

		/// <summary>
		/// Gets a value indicating whether this instance use back button.
		/// </summary>
		/// <value><c>true</c> if this instance use back button; otherwise, <c>false</c>.</value>
		bool UseBackButton { get; }

		/// <summary>
		/// Hide the window.
		/// </summary>
		/// <returns>The hide.</returns>
		/// <param name="onComplete">On complete.</param>
		bool Hide(Action onComplete = null);

	}
}
