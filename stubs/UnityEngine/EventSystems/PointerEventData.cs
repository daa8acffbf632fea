// Stand-in of the Unity engine (not the engine): the data of a pointer (mouse or touch) event.
namespace UnityEngine.EventSystems
{
	public class PointerEventData : BaseEventData
	{
		public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }

		/// <summary>-1 for the left mouse button, a finger's id for a touch.</summary>
		public int pointerId { get; set; }

		/// <summary>The screen position.</summary>
		public Vector2 position { get; set; }

		/// <summary>How far the pointer moved since the last frame.</summary>
		public Vector2 delta { get; set; }
	}
}
