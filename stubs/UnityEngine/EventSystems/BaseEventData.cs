// Stand-in of the Unity engine (not the engine): event data sent through an event system.
namespace UnityEngine.EventSystems
{
	public class BaseEventData : AbstractEventData
	{
		private readonly EventSystem eventSystem;

		public BaseEventData(EventSystem eventSystem) { this.eventSystem = eventSystem; }
	}
}
