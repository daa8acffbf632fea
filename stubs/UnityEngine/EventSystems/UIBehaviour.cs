// Stand-in of the Unity engine (not the engine): the base of the UI components.
namespace UnityEngine.EventSystems
{
	public abstract class UIBehaviour : MonoBehaviour
	{
		protected virtual void OnEnable() { }

		protected virtual void OnDisable() { }

		public virtual bool IsActive() { return this.isActiveAndEnabled; }
	}
}
