// Stand-in of the Unity engine (not the engine): sends events to the handlers on an object; Click, Press (a held click) and EndDrag are the pointer gestures that the host and the tests make, a press landing on what lies on top (Raycast).
namespace UnityEngine.EventSystems
{
	using System.Collections.Generic;
	using System.Linq;
	using UnityEngine.UI;

	public static class ExecuteEvents
	{
		public delegate void EventFunction<T1>(T1 handler, BaseEventData eventData);

		public static EventFunction<IPointerClickHandler> pointerClickHandler { get; } = (handler, data) => handler.OnPointerClick((PointerEventData)data);

		public static EventFunction<IPointerDownHandler> pointerDownHandler { get; } = (handler, data) => handler.OnPointerDown((PointerEventData)data);

		public static EventFunction<IPointerUpHandler> pointerUpHandler { get; } = (handler, data) => handler.OnPointerUp((PointerEventData)data);

		/// <summary>Calls the function on each active, enabled component of the target that implements T; true when there was one.</summary>
		public static bool Execute<T>(GameObject target, BaseEventData eventData, EventFunction<T> functor) where T : IEventSystemHandler
		{
			List<T> handlers = ExecuteEvents.Handlers<T>(target);
			foreach (T handler in handlers)
			{
				try
				{
					functor(handler, eventData);
				}
				catch (System.Exception e)
				{
					Debug.LogException(e);
				}
			}
			return handlers.Count > 0;
		}

		/// <summary>The first object from the root up its parents that has a handler of type T, or null.</summary>
		public static GameObject GetEventHandler<T>(GameObject root) where T : IEventSystemHandler
		{
			for (Transform t = root != null ? root.transform : null; t != null; t = t.parent)
			{
				if (ExecuteEvents.Handlers<T>(t.gameObject).Count > 0)
					return t.gameObject;
			}
			return null;
		}

		/// <summary>
		/// Clicks where the object is as a pointer would: down and up, then the click, each going to the object that the
		/// press lands on (see Raycast) or to its nearest parent with a handler of that event. False when nothing took the
		/// click.
		/// </summary>
		public static bool Click(GameObject target) { return ExecuteEvents.Press(target, null); }

		/// <summary>
		/// Presses where the object is as a pointer would, a finger on the screen from down to up: down, then the frames
		/// that hold it (the finger down over it; none for a click), up, then the click, each going to the
		/// object that the press lands on (see Raycast) or to its nearest parent with a handler of that event. False when
		/// nothing took the click (nor, when held, the press).
		/// </summary>
		public static bool Press(GameObject target, System.Action held)
		{
			PointerEventData data = ExecuteEvents.Pointer(target);
			GameObject hit = ExecuteEvents.Raycast(target);
			Input.Touch(data.position, true);
			bool pressed = ExecuteEvents.Execute(ExecuteEvents.GetEventHandler<IPointerDownHandler>(hit), data, ExecuteEvents.pointerDownHandler);
			if (held != null)
				held();
			Input.Touch(data.position, false);
			ExecuteEvents.Execute(ExecuteEvents.GetEventHandler<IPointerUpHandler>(hit), data, ExecuteEvents.pointerUpHandler);
			bool clicked = ExecuteEvents.Execute(ExecuteEvents.GetEventHandler<IPointerClickHandler>(hit), data, ExecuteEvents.pointerClickHandler);
			return clicked || (held != null && pressed);
		}

		/// <summary>
		/// The object that a press where the target is lands on, as Unity's raycast finds it: the top-most active raycast
		/// target (a Graphic with raycastTarget on) at that point, later siblings over earlier ones and children over
		/// parents; null when there is none. The stand-in lays nothing out, so it assumes: a graphic stretched over its
		/// parent (anchors (0, 0) to (1, 1)) covers all that lies in the parent (and in the parent's parent while the
		/// parent is stretched too); other objects lie apart, each at its own point; an object without a Graphic of its
		/// own is its own raycast target (the art that would be its image is not held).
		/// </summary>
		public static GameObject Raycast(GameObject target)
		{
			Graphic own = target.GetComponent<Graphic>();
			GameObject hit = own == null || (own.raycastTarget && own.isActiveAndEnabled) ? target : null;
			Transform[] drawn = target.transform.root.GetComponentsInChildren<Transform>();
			foreach (Transform t in drawn.Skip(System.Array.IndexOf(drawn, target.transform) + 1))
			{
				Graphic graphic = t.GetComponent<Graphic>();
				if (graphic != null && graphic.raycastTarget && graphic.isActiveAndEnabled && target.transform.IsChildOf(ExecuteEvents.Covered(t)))
					hit = t.gameObject;
			}
			return hit;
		}

		/// <summary>What the rect covers: the rect itself, or for a stretched one its parent's (the parent's cover when the parent is stretched too).</summary>
		private static Transform Covered(Transform rect)
		{
			while (rect.parent != null && rect is RectTransform r && r.anchorMin == Vector2.zero && r.anchorMax == new Vector2(1f, 1f))
				rect = rect.parent;
			return rect;
		}

		/// <summary>The mouse pointer's data over the target, kept as its last data by the current pointer input module.</summary>
		private static PointerEventData Pointer(GameObject target)
		{
			EventSystem system = EventSystem.current;
			PointerEventData data = new PointerEventData(system) { pointerId = PointerInputModule.kMouseLeftId, position = target.transform.position };
			if (system != null && system.currentInputModule is PointerInputModule module)
				module.Remember(data);
			return data;
		}

		private static List<T> Handlers<T>(GameObject target) where T : IEventSystemHandler
		{
			List<T> result = new List<T>();
			if (target == null || !target.activeInHierarchy)
				return result;
			foreach (T handler in target.GetComponents<T>())
			{
				if (!(handler is Behaviour behaviour) || behaviour.isActiveAndEnabled)
					result.Add(handler);
			}
			return result;
		}
	}
}
