/*
 * Checks that TrackingManager holds metrics events back until it has 20 and then sends them all to
 * the BaaS server. The server's recorded count is read by reflection.
 */
namespace Tests.Platform
{
	using System.Collections;
	using System.Collections.Generic;
	using System.Reflection;
	using GarneNia.Platform.Tracking;
	using Xunit;

	public sealed class TrackingManagerTests : PlatformTest
	{
		[Fact]
		public void BufferedEventsReachTheBaaSAtTheThreshold()
		{
			for (int i = 0; i < 19; i++)
				TrackingManager.AddChilliConnectEvent("SCREENSHOTTAKEN", new Dictionary<string, string>());
			// The 19 events stay buffered, so half a second of frames sends none.
			this.Wait(0.5f);
			Assert.Equal(0, this.RecordedEvents());

			TrackingManager.AddChilliConnectEvent("SCREENSHOTTAKEN", new Dictionary<string, string>());
			// The 20th event reaches the threshold, and all 20 arrive.
			this.RunUntil(() => this.RecordedEvents() == 20);
		}

		/// <summary>The events the BaaS stand-in recorded in the metrics session (it has no public reader).</summary>
		private int RecordedEvents()
		{
			// Reads a private static property by name, so renaming it breaks this helper. Each
			// session maps to a list of its events.
			IDictionary sessions = (IDictionary)typeof(global::ChilliConnect.ChilliConnectServer).GetProperty("MetricsSessions", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
			int count = 0;
			foreach (IList events in sessions.Values)
				count += events.Count;
			return count;
		}
	}
}
