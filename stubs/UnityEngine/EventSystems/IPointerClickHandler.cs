// Stand-in of the Unity engine (not the engine): receives a click (press and release on the same object).
namespace UnityEngine.EventSystems
{
	public interface IPointerClickHandler : IEventSystemHandler
	{
		void OnPointerClick(PointerEventData eventData);
	}
}
