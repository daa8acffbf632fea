using UnityEngine;

namespace elbeRo.Animation.Animator.StateMachineBehaviours
{
	/// <summary>
	/// The base of the game's animator state scripts.
	/// </summary>
	public abstract class StateMachineBehaviourWrapper : StateMachineBehaviour
	{
	}
}
