/*
 * Runs a request's enumerator as a coroutine and calls an optional callback when the coroutine job
 * reports completion, whatever its wasKilled value. The generic overload hands the callback the
 * request typed as T.
 */
using System;

namespace GarneNia.Platform.BaaS.Requests
{
	public static class RequestManager
	{
		public static void SendRequest(IRequest request, Action<IRequest> onCompleted = null)
		{
			var coroutine = elbeRo.General.Coroutine.Create(request.Request());
			coroutine.OnJobComplete += wasKilled =>
			{
				if (onCompleted != null)
				{
					onCompleted(request);
				}
			};
			
			coroutine.Start();
		}
		
		public static void SendRequest<T>(T request, Action<T> onCompleted = null) where T : IRequest
		{
			var coroutine = elbeRo.General.Coroutine.Create(request.Request());
			coroutine.OnJobComplete += wasKilled =>
			{
				if (onCompleted != null)
				{
					onCompleted(request);
				}
			};
			
			coroutine.Start();
		}
	}
}
