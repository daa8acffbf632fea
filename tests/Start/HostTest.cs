namespace Tests.Start
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using System.Reflection;
	using ChilliConnect;
	using GarneNia.Platform.Tracking;
	using GarneNia.Player;
	using UnityEngine;
	using Scene = Host.Scene;
	using Screen = Host.Screen;

	/// <summary>The host's first scene, built and run as the program does it, used through what a player sees.</summary>
	public abstract class HostTest : GameTest
	{
		/// <summary>A player's build, or a development build (the one with the debug consoles) when asked.</summary>
		protected HostTest(bool development = false)
		{
			Debug.isDebugBuild = development;
			Scene.Build();
			this.Wait(12f);
		}

		public override void Dispose()
		{
			LocalPlayer.Instance.Shutdown();
			base.Dispose();
		}

		protected void Wait(float seconds)
		{
			Engine.Run(seconds, 1f / 30f);
		}

		/// <summary>Runs frames until the condition holds, for at most the seconds given.</summary>
		protected void RunUntil(Func<bool> condition, float seconds = 60f)
		{
			for (float t = 0f; !condition(); t += 0.1f)
			{
				Xunit.Assert.True(t < seconds, "still waiting after " + seconds + " s");
				Engine.Frame(0.1f);
			}
		}

		/// <summary>Clicks the button of that name on screen and waits half a second, as the host does.</summary>
		protected void Click(string name)
		{
			Xunit.Assert.True(Screen.Click(name), name);
			this.Wait(0.5f);
		}

		protected void Type(string input, string text)
		{
			Xunit.Assert.True(Screen.Type(input, text), input);
		}

		/// <summary>The lines of the screen, trimmed.</summary>
		protected List<string> Look()
		{
			return Screen.Look().Select(line => line.Trim()).ToList();
		}

		/// <summary>The BaaS metrics events the tracking manager holds until it sends them.</summary>
		protected static IEnumerable<MetricsEventDesc> Tracked()
		{
			List<MetricsEvent> events = (List<MetricsEvent>)typeof(TrackingManager).GetField("metricEvents", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
			PropertyInfo desc = typeof(MetricsEvent).GetProperty("Desc", BindingFlags.Instance | BindingFlags.NonPublic);
			return events.Select(e => (MetricsEventDesc)desc.GetValue(e)).ToList();
		}
	}
}
