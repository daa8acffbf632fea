/*
 * Holds requests in a queue and runs them one after another from a single enumerator. Before each
 * request runs, the queue hooks its own events onto it, and after its enumerator is yielded the
 * request is disposed. OnFinished is raised once the queue is empty.
 */
using System.Collections.Generic;

namespace GarneNia.Platform.BaaS.Requests
{
	public class RequestQueue : Queue<IRequest>
	{
		public delegate void RequestQueueCallback(RequestQueue queue);

		public event RequestCallback OnRequestStarted;
		
		public event RequestCallback OnRequestStatusChanged;
		
		public event RequestCallback OnRequestSucceeded;
		
		public event RequestCallback OnRequestFailed;
		
		public event RequestQueueCallback OnFinished;
		
		public float Progress { get; private set; }

		public System.Collections.IEnumerator Request()
		{
			Progress = 0;
			var _counter = this.Count;
			while (this.Count > 0)
			{
				var request = this.Dequeue();
				// Progress counts the request just dequeued as done: with 4 queued, it reads 0.25
				// while the first runs and 1 while the last runs. An empty queue skips the loop,
				// so there is no division by zero.
				Progress = (float) (_counter - this.Count) / _counter;
				
				request.OnStarted += OnRequestStarted;
				request.OnSucceeded += OnRequestSucceeded;
				request.OnFailed += OnRequestFailed;
				request.OnStatusChanged += OnRequestStatusChanged;
				
				yield return request.Request();
				request.Dispose();
			}

			if (OnFinished != null)
			{
				OnFinished(this);
			}
		}
	}
}
