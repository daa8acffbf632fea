using System.Collections.Generic;

namespace GooglePlayGames.BasicApi.Events
{
	/// <summary>
	/// Interface to support event-related functionality.
	/// </summary>
	public interface IEventsClient
	{
		/// <summary>
		/// Loads all events from the data source provided, and invokes the callback when the
		/// events have been loaded.
		/// </summary>
		/// <param name="source">Source.</param>
		/// <param name="callback">Callback.</param>
		void FetchAllEvents(DataSource source, System.Action<ResponseStatus, List<IEvent>> callback);

		/// <summary>
		/// Attempts to fetch a particular event identified by eventId.
		/// Calls the given callback with the results.
		/// </summary>
		/// <param name="source">Where to load the data from (cache or network).</param>
		/// <param name="eventId">The ID of the event to find.</param>
		/// <param name="callback">The callback to call when the event is found, or null.</param>
		void FetchEvent(DataSource source, string eventId, System.Action<ResponseStatus, IEvent> callback);

		/// <summary>
		/// Increments the event with the given eventId.
		/// </summary>
		/// <param name="eventId">Event identifier.</param>
		/// <param name="stepsToIncrement">Steps to increment.</param>
		void IncrementEvent(string eventId, uint stepsToIncrement);
	}
}
