using System;
using elbeRo.Singleton;
using UnityEngine;

namespace elbeRo.Platform
{
	/// <summary>
	/// Watches Application.internetReachability and tells when it changes, and tells when the app
	/// becomes active again after a pause.
	/// </summary>
	public class DetectNetworkReachability : AutoCreatedMonoBehaviourSingleton<DetectNetworkReachability>
	{
		private NetworkReachability reachability;

		/// <summary>
		/// Raised when the internet reachability changes.
		/// </summary>
		public event Action OnInternetReachabilityChanged;

		/// <summary>
		/// Raised when the app comes back from a pause.
		/// </summary>
		public event Action OnBecameActive;

		protected override void OnAwake()
		{
			reachability = Application.internetReachability;
		}

		private void Update()
		{
			if (Application.internetReachability != reachability)
			{
				reachability = Application.internetReachability;
				OnInternetReachabilityChanged?.Invoke();
			}
		}

		private void OnApplicationPause(bool paused)
		{
			if (!paused)
			{
				OnBecameActive?.Invoke();
			}
		}
	}
}
