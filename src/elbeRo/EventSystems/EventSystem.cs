using System;
using System.Collections.Generic;
using elbeRo.EventSystems.Events;
using elbeRo.Singleton;

namespace elbeRo.EventSystems
{
	/// <summary>
	/// Delivers game events by type: listeners register for an event type, SendEvent takes an event
	/// of that type from a pool, lets the sender fill it, calls every listener at once and puts the
	/// event back.
	/// </summary>
	public sealed class EventSystem : AbstractSingleton<EventSystem>
	{
		private readonly Dictionary<Type, List<Delegate>> listeners = new Dictionary<Type, List<Delegate>>();
		private readonly Dictionary<Type, Stack<GameEvent>> pool = new Dictionary<Type, Stack<GameEvent>>();

		/// <summary>
		/// Calls the listener for every event of type T sent from now on.
		/// </summary>
		public void AddListener<T>(Action<T> listener)
			where T : GameEvent
		{
			List<Delegate> list;
			if (!listeners.TryGetValue(typeof(T), out list))
			{
				list = new List<Delegate>();
				listeners.Add(typeof(T), list);
			}

			list.Add(listener);
		}

		/// <summary>
		/// Stops calling the listener.
		/// </summary>
		public void RemoveListener<T>(Action<T> listener)
			where T : GameEvent
		{
			List<Delegate> list;
			if (listeners.TryGetValue(typeof(T), out list))
			{
				list.Remove(listener);
			}
		}

		/// <summary>
		/// Sends an event of type T: init fills it, then each listener of T gets it.
		/// </summary>
		public void SendEvent<T>(Action<T> init = null)
			where T : GameEvent, new()
		{
			T gameEvent = Take<T>();

			if (init != null)
			{
				init(gameEvent);
			}

			List<Delegate> list;
			if (listeners.TryGetValue(typeof(T), out list))
			{
				// A listener may add or remove listeners while the event is delivered.
				foreach (Delegate listener in list.ToArray())
				{
					((Action<T>)listener)(gameEvent);
				}
			}

			gameEvent.OnReturnedToPool();
			pool[typeof(T)].Push(gameEvent);
		}

		private T Take<T>()
			where T : GameEvent, new()
		{
			Stack<GameEvent> free;
			if (!pool.TryGetValue(typeof(T), out free))
			{
				free = new Stack<GameEvent>();
				pool.Add(typeof(T), free);
			}

			return free.Count > 0 ? (T)free.Pop() : new T();
		}
	}
}
