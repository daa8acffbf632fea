// Stand-in of the Unity engine (not the engine): a script on an animator state, told when the state is entered.
namespace UnityEngine
{
	using UnityEngine.Experimental.Director;

	public abstract class StateMachineBehaviour : ScriptableObject
	{
		public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }

		public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex, AnimatorControllerPlayable controller) { }
	}
}
