// Stand-in of the Unity engine (not the engine): the base of the interfaces that receive pointer events.
namespace UnityEngine.EventSystems
{
	public interface IEventSystemHandler
	{
	}
}
