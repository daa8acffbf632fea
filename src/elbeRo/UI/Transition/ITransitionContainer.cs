using UnityEngine;
namespace elbeRo.UI.Transition {
	/// <summary>
	/// Transition container.
	/// </summary>
    public interface ITransitionContainer {

		/// <summary>
		/// Gets the transitions.
		/// </summary>
		/// <value>The transitions.</value>
		AbstractTransition[] Transitions { get; }
    }
}
