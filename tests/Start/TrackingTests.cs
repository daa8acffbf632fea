namespace Tests.Start
{
	using System.Collections;
	using System.Collections.Generic;
	using System.Linq;
	using System.Reflection;
	using ChilliConnect;
	using GarneNia.Platform.Tracking;
	using Xunit;

	public sealed class TrackingTests : HostTest
	{
		[Fact]
		public void ChoiceEventNamesTheSeasonOfTheEpisode()
		{
			this.Click("playButton#1");
			this.Wait(5f);
			this.Click("blocker");
			this.Click("choiceButton(Clone)#2");

			Assert.Equal("Season.S01.Name", TrackingTests.Buffered("CHOICESELECTED").First()["Season"]);
		}

		/// <summary>The parameters of the metrics events of that type waiting to be sent (the game keeps them private).</summary>
		private static IEnumerable<IDictionary<string, string>> Buffered(string type)
		{
			IEnumerable events = (IEnumerable)typeof(TrackingManager).GetField("metricEvents", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
			foreach (object metricsEvent in events)
			{
				MetricsEventDesc desc = (MetricsEventDesc)metricsEvent.GetType().GetProperty("Desc", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(metricsEvent);
				if (desc.Type == type)
					yield return desc.Parameters;
			}
		}
	}
}
