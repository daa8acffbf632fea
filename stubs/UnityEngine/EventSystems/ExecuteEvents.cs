// Stand-in of the Unity engine (not the engine): sends events to the handlers on an object; Click, Press (a held click) and EndDrag are the pointer gestures that the host and the tests make.
namespace UnityEngine.EventSystems
{
	using System.Collections.Generic;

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
		/// Clicks the object as a pointer would: down and up, then the click, each going to the object itself or to its
		/// nearest parent with a handler of that event. False when nothing took the click.
		/// </summary>
		public static bool Click(GameObject target) { return ExecuteEvents.Press(target, null); }

		/// <summary>
		/// Presses the object as a pointer would, a finger on the screen from down to up: down, then the frames that
		/// hold it (the left mouse button down over it; none for a click), up, then the click, each going to the object
		/// itself or to its nearest parent with a handler of that event. False when nothing took the click (nor, when
		/// held, the press).
		/// </summary>
		public static bool Press(GameObject target, System.Action held)
		{
			PointerEventData data = ExecuteEvents.Pointer(target);
			Input.Touch(data.position, true);
			bool pressed = ExecuteEvents.Execute(ExecuteEvents.GetEventHandler<IPointerDownHandler>(target), data, ExecuteEvents.pointerDownHandler);
			if (held != null)
				Input.HoldMouse(target.transform.position, held);
			Input.Touch(data.position, false);
			ExecuteEvents.Execute(ExecuteEvents.GetEventHandler<IPointerUpHandler>(target), data, ExecuteEvents.pointerUpHandler);
			GameObject handler = ExecuteEvents.GetEventHandler<IPointerClickHandler>(target);
			data.pointerPress = handler;
			bool clicked = handler != null && ExecuteEvents.Execute(handler, data, ExecuteEvents.pointerClickHandler);
			return clicked || (held != null && pressed);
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
