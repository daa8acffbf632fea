// Stand-in of the Unity engine (not the engine): the listener list that every UnityEvent keeps.
namespace UnityEngine.Events
{
	using System;
	using System.Collections.Generic;

	public abstract class UnityEventBase
	{
		private readonly List<Delegate> listeners = new List<Delegate>();

		internal void Add(Delegate call) { this.listeners.Add(call); }

		/// <summary>Removes the first listener equal to the call (a method group compares equal to the same method on the same target).</summary>
		internal void Remove(Delegate call) { this.listeners.Remove(call); }

		/// <summary>The listeners at the time of the call: one added or removed by a listener takes effect on the next Invoke.</summary>
		internal Delegate[] Listeners { get { return this.listeners.ToArray(); } }
	}
}
