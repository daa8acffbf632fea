// Stand-in of the Unity engine (not the engine): an event with listeners added from code, called in the order added.
namespace UnityEngine.Events
{
	using System;

	[Serializable]
	public abstract class UnityEvent<T0> : UnityEventBase
	{
		public void AddListener(UnityAction<T0> call) { this.Add(call); }

		public void RemoveListener(UnityAction<T0> call) { this.Remove(call); }

		public void Invoke(T0 arg0)
		{
			foreach (Delegate listener in this.Listeners)
				((UnityAction<T0>)listener)(arg0);
		}
	}
}
