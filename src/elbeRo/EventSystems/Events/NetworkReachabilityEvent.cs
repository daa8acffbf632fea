using UnityEngine;

namespace elbeRo.EventSystems.Events
{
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
			Reachability = NetworkReachability.NotReachable;
			base.OnReturnedToPool();
		}
	}
}
