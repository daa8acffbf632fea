namespace elbeRo.EventSystems.Events
{
	using UnityEngine;

	/// <summary>
	/// Sent when the internet reachability of the device changes.
	/// </summary>
	public sealed class NetworkReachabilityEvent : GameEvent
	{
		/// <summary>
		/// The reachability now.
		/// </summary>
		public NetworkReachability Reachability { get; set; }

		public override void OnReturnedToPool()
		{
			this.Reachability = NetworkReachability.NotReachable;
			base.OnReturnedToPool();
		}
	}
}
