// Stand-in of the Unity engine (not the engine): the callback that a UnityEvent<T0> calls.
namespace UnityEngine.Events
{
	public delegate void UnityAction<T0>(T0 arg0);
}
