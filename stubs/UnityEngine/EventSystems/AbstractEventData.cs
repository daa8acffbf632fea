// Stand-in of the Unity engine (not the engine): the base of event data, which a handler can mark as used.
namespace UnityEngine.EventSystems
{
	public abstract class AbstractEventData
	{
	}
}
