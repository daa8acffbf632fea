// Stand-in of the ChilliConnect BaaS SDK and server: metrics sessions and their events.
using System;
using System.Collections.Generic;

namespace ChilliConnect
{
	/// <summary>
	/// Metrics sessions. The server keeps the events of every session; events sent while no session
	/// runs are refused. A refresh opens the ended session again (the game ends its session when the
	/// app is paused and refreshes it when the app comes back).
	/// </summary>
	public sealed class Metrics
	{
		private string sessionId;
		private bool ended;

		internal Metrics()
		{
		}

		/// <summary>
		/// Starts a session for the user in place of the one running.
		/// </summary>
		public void StartSession(StartSessionRequestDesc desc, Action<StartSessionRequest> successCallback, Action<StartSessionRequest, StartSessionError> errorCallback)
		{
			if (string.IsNullOrEmpty(desc.UserId))
			{
				errorCallback(new StartSessionRequest(), new StartSessionError("A session needs a user id."));
				return;
			}
			this.sessionId = desc.UserId + "/" + desc.AppVersion + "/" + Guid.NewGuid().ToString("N");
			this.ended = false;
			ChilliConnectServer.MetricsSessions.Add(this.sessionId, new List<MetricsEvent>());
			successCallback(new StartSessionRequest());
		}

		public void EndSession(Action successCallback, Action<EndSessionError> errorCallback)
		{
			ChilliConnectServer.Run(
				() =>
				{
					List<MetricsEvent> events = this.Session();
					this.ended = true;
					return events;
				},
				events => successCallback(),
				error => errorCallback(new EndSessionError(error)));
		}

		public void RefreshSession(Action successCallback, Action<RefreshSessionError> errorCallback)
		{
			ChilliConnectServer.Run(
				() =>
				{
					this.ended = false;
					return this.Session();
				},
				events => successCallback(),
				error => errorCallback(new RefreshSessionError(error)));
		}

		public void AddEvent(AddEventRequestDesc desc, Action<AddEventRequest> successCallback, Action<AddEventRequest, AddEventError> errorCallback)
		{
			MetricsEventDesc eventDesc = new MetricsEventDesc(desc.Type, DateTime.Now);
			eventDesc.Parameters = desc.Parameters;
			ChilliConnectServer.Run(
				() => this.Record(new MetricsEvent[] { new MetricsEvent(eventDesc) }),
				events => successCallback(new AddEventRequest()),
				error => errorCallback(new AddEventRequest(), new AddEventError(error)));
		}

		public void AddEvents(IList<MetricsEvent> events, Action<AddEventsRequest> successCallback, Action<AddEventsRequest, AddEventsError> errorCallback)
		{
			ChilliConnectServer.Run(
				() => this.Record(events),
				recorded => successCallback(new AddEventsRequest()),
				error => errorCallback(new AddEventsRequest(), new AddEventsError(error)));
		}

		/// <summary>
		/// Records a store purchase as an "IAP" event with the item, local cost and local currency.
		/// </summary>
		public void AddIapEvent(AddIapEventRequestDesc desc, Action<AddIapEventRequest> successCallback, Action<AddIapEventRequest, AddIapEventError> errorCallback)
		{
			MetricsEventDesc eventDesc = new MetricsEventDesc("IAP", DateTime.Now);
			eventDesc.Parameters = new Dictionary<string, string>
			{
				{ "Item", desc.Item },
				{ "LocalCost", desc.LocalCost.ToString(System.Globalization.CultureInfo.InvariantCulture) },
				{ "LocalCurrency", desc.LocalCurrency }
			};
			ChilliConnectServer.Run(
				() => this.Record(new MetricsEvent[] { new MetricsEvent(eventDesc) }),
				events => successCallback(new AddIapEventRequest()),
				error => errorCallback(new AddIapEventRequest(), new AddIapEventError(error)));
		}

		/// <summary>
		/// The events of the running session; throws when no session runs.
		/// </summary>
		private List<MetricsEvent> Session()
		{
			List<MetricsEvent> events;
			if (this.sessionId == null || this.ended || !ChilliConnectServer.MetricsSessions.TryGetValue(this.sessionId, out events))
			{
				throw new InvalidOperationException("No metrics session is running.");
			}
			return events;
		}

		private List<MetricsEvent> Record(IEnumerable<MetricsEvent> events)
		{
			List<MetricsEvent> session = this.Session();
			session.AddRange(events);
			return session;
		}
	}
}
