using elbeRo.Pooling;

namespace elbeRo.EventSystems.Events
{
	/// <summary>
	/// The base of the events the EventSystem sends. Events are pooled: a subclass clears its own
	/// fields in OnReturnedToPool.
	/// </summary>
	public abstract class GameEvent : IPoolObject
	{
		/// <summary>
		/// Called after the event was delivered, when it goes back to the pool.
		/// </summary>
		public virtual void OnReturnedToPool()
		{
		}
	}
}
