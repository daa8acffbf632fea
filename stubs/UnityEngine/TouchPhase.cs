// Stand-in of the Unity engine (not the engine): the phase of a touch.
namespace UnityEngine
{
	public enum TouchPhase { Ended = 3, Canceled = 4 }
}
