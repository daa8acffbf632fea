/*
 * Base for player sync operations. A subclass builds the request queue, and Start runs it in a
 * coroutine only when the device is online. Status becomes Pending on start, Offline when offline
 * at start or when a request fails, and Synchronized when the queue finishes. Each request status
 * change copies its message and raises OnStatusChanged.
 */
namespace GarneNia.Player.Requests
{
	using GarneNia.Platform.BaaS.Requests;
	using GarneNia.UI;
	using Platform.ChilliConnect;
	using System;
	using System.Collections;
	using UnityEngine;
	using elbeRo.General;

	public abstract class AbstractPlayerSyncOperation : IPlayerOperation
	{
		private Status currentStatus;

		private RequestQueue requestQueue;

		/// <summary>
		/// The events start with an empty handler, so they are invoked without null checks.
		/// </summary>
		public event Action<IPlayerOperation> OnStatusChanged = (operation) => { };
		public event Action<IPlayerOperation> OnFinished = (operation) => { };
		public event Action<IPlayerOperation> OnFailed = (operation) => { };

		public AbstractPlayerSyncOperation(IPlayer player)
		{
			Player = player;
		}

		public IPlayer Player { get; private set; }

		public Status CurrentStatus
		{
			get { return currentStatus; }
			private set
			{
				// Only real changes raise the event here, whereas HandleRequestStatusChangedEvent
				// raises it even when the status is unchanged.
				if (currentStatus != value)
				{
					currentStatus = value;
					OnStatusChanged(this);
				}
			}
		}

		public string StatusMessage { get; private set; }

		public virtual float Progress
		{
			get
			{
				// Stays 0 until the coroutine has built the queue.
				return requestQueue != null ? requestQueue.Progress : 0f;
			}
		}

		public void Start()
		{
			if (Application.internetReachability != NetworkReachability.NotReachable)
			{
				CurrentStatus = Status.Pending;
				elbeRo.General.Coroutine.Create(SynchronizeToChillConnect());
			}
			else
			{
				CurrentStatus = Status.Offline;
			}
		}

		private IEnumerator SynchronizeToChillConnect()
		{
			requestQueue = CreateRequestQueue();
			requestQueue.OnRequestStatusChanged += HandleRequestStatusChangedEvent;
			requestQueue.OnRequestFailed += HandleRequestFailedEvent;
			requestQueue.OnFinished += HandleRequestQueueFinishedEvent;

			yield return requestQueue.Request();
		}

		protected abstract RequestQueue CreateRequestQueue();

		private void HandleRequestStatusChangedEvent(IRequest request)
		{
			StatusMessage = request.StatusMessage;
			OnStatusChanged(this);
		}

		private void HandleRequestFailedEvent(IRequest request)
		{
			// Any request failure marks the whole operation Offline and raises OnFailed;
			// OnFinished is raised only when the queue finishes.
			CurrentStatus = Status.Offline;
			OnFailed(this);
		}

		private void HandleRequestQueueFinishedEvent(RequestQueue queue)
		{
			CurrentStatus = Status.Synchronized;
			OnFinished(this);
		}
	}
}
