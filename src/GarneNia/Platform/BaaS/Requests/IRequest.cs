/*
 * Contract for a backend request driven by a Unity coroutine. Request returns an IEnumerator that
 * is handed to StartCoroutine, and the status, message, error and progress properties report the
 * request's state. Each event passes the request itself, so one handler can serve many requests.
 * ContinueWith takes an IRequest and returns one, which allows chaining, and the IDisposable base
 * means callers own disposal.
 */
using System.Collections;
using UnityEngine;

namespace GarneNia.Platform.BaaS.Requests
{
	public delegate void RequestCallback(IRequest request);

	/// <summary>
	/// None is 0, so a default RequestStatus reads as None, not Pending.
	/// </summary>
	public enum RequestStatus
	{
		None,
		Pending,
		Success,
		Failed
	}

	public interface IRequest : System.IDisposable
	{
		//--------------------------------------------------------------------------
		//		EVENTS
		//--------------------------------------------------------------------------

		event RequestCallback OnStarted;
		event RequestCallback OnSucceeded;
		event RequestCallback OnFailed;
		event RequestCallback OnStatusChanged;

		//--------------------------------------------------------------------------
		//		PROPERTIES
		//--------------------------------------------------------------------------

		RequestStatus Status { get; }
		string StatusMessage { get; }
		string Error { get; }
		bool IsDone { get; }
		bool IsPending { get; }
		bool HasError { get; }
		float Progress { get; }

		//--------------------------------------------------------------------------
		//		FUNCTIONS
		//--------------------------------------------------------------------------

		IEnumerator Request();
		IRequest ContinueWith(IRequest request);
	}
}
