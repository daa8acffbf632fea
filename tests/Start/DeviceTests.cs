/*
 * Pauses and resumes the game during the first episode, as the phone does, and presses the back
 * key. The pause test records every log message and checks that none is an error, that events were
 * tracked after the session refresh, and that a reminder was scheduled. The back-key test checks
 * that the options dialog closes back to the story hub.
 */
namespace Tests.Start
{
	using System.Collections.Generic;
	using System.Linq;
	using com.obvonex.unityandroidnotifications;
	using UnityEngine;
	using Xunit;

	/// <summary>What the phone does to the game: sends it to the background and back, and its back key.</summary>
	public sealed class DeviceTests : HostTest
	{
		[Fact]
		public void AfterAPauseAndAResumeTheMetricsGoOnAndTheReminderIsSet()
		{
			List<string> log = new List<string>();
			// Subscribed before play starts, so every message from the episode on is captured.
			Application.logMessageReceived += (condition, stackTrace, type) => log.Add(type + ": " + condition);
			this.Click("playButton#1");
			this.Wait(3f);

			// A pause followed by a resume, as when the app is left and reopened.
			Engine.Broadcast("OnApplicationPause", true);
			Engine.Broadcast("OnApplicationPause", false);
			this.Click("blocker");
			this.Click("choiceButton(Clone)#2");
			Engine.Broadcast("OnApplicationPause", true);
			this.Wait(0.5f);

			Assert.DoesNotContain(log, line => line.StartsWith("Error"));
			// Only log lines after the session refresh count.
			Assert.Contains("Log: Events Tracked.", log.Skip(log.IndexOf("Log: Session Refreshed")));
			Assert.Contains(UnityNotificationManager.Scheduled.Values, json => json.Contains("Your story is waiting"));
		}

		[Fact]
		public void TheBackKeyClosesTheOpenDialog()
		{
			this.Click("optionsButton");
			Assert.Contains("[OptionsDialog]", this.Look());

			Input.ReleaseKey(KeyCode.Escape);
			this.Wait(0.5f);

			Assert.DoesNotContain("[OptionsDialog]", this.Look());
			Assert.Contains("[StoryHub]", this.Look());
		}
	}
}
