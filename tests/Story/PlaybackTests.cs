/*
 * Drives fast-forward from the FastForwardControllerView in a debug build. A long press on its
 * background starts autoplay at x1, the forward button steps the speed, and pause stops it. With
 * StopAtChoices off, the episode plays through its choices on its own, while the name entry is
 * still typed by the test.
 */
namespace Tests.Story
{
	using GarneNia.Player;
	using GarneNia.StorySystem;
	using GarneNia.UI.Dialogs.Story;
	using StoryTime.Characters;
	using UnityEngine;
	using UnityEngine.EventSystems;
	using UnityEngine.UI;
	using Xunit;
	using StoryRecord = GarneNia.StorySystem.StoryRecord;
	using StoryRuntime = GarneNia.StorySystem.StoryRuntime;

	/// <summary>Fast-forward by a long press, its speeds and pause; autoplay through the choices.</summary>
	public sealed class PlaybackTests : StoryTest
	{
		[Fact]
		public void ALongPressPlaysTheEpisodeOnItsOwnAndTheButtonsSetTheSpeed()
		{
			// A development build: fast-forward is a debug-build tool.
			UnityEngine.Debug.isDebugBuild = true;
			GarneNia.Debugging.FDebug.IsDebugBuild = true;
			FastForwardControllerView controls = this.View.transform.Find("fastForward").GetComponent<FastForwardControllerView>();
			GameObject pause = StoryTest.Get<GameObject>(controls, "pauseButton");
			GameObject forward = StoryTest.Get<GameObject>(controls, "fastForwardButton");
			Text speed = StoryTest.Get<Text>(controls, "fastForwardSpeedText");
			// With this off, autoplay takes the first choice instead of waiting at each one.
			StoryRuntimeSettings.Instance.StopAtChoices = false;
			StoryRecord record = (StoryRecord)this.StartEpisode("STORY_01_EP_01");
			StoryRuntime runtime = (StoryRuntime)record.Runtime;
			Engine.Frame(0.1f);
			Assert.False(pause.activeSelf);

			GameObject background = StoryTest.Get<GameObject>(controls, "background");
			// Pointer down, 0.6 s held, then pointer up: a long press that sets acceleration to x1
			// and shows the pause button.
			ExecuteEvents.Execute(background, new PointerEventData(EventSystem.current), ExecuteEvents.pointerDownHandler);
			Engine.Run(0.6f);
			ExecuteEvents.Execute(background, new PointerEventData(EventSystem.current), ExecuteEvents.pointerUpHandler);
			Assert.Equal(StoryAcceleration.kTimesOne, StoryRuntimeSettings.Instance.StoryAcceleration);
			Assert.True(pause.activeSelf);
			Assert.Equal("x1", speed.text);

			// Each line waits its length over 15 letters a second, each choice two seconds, then the first is taken.
			this.RunUntil(() => this.ShownText == "Who are you today?", 3.5f);
			Assert.False(pause.activeSelf);
			this.RunUntil(() => runtime.State.UniqueName == "e1_name", 2.5f);
			this.Type("inputField", "Ann");
			this.Click("confirmButton");
			this.RunUntil(() => runtime.State.UniqueName == "e1_alex_hello", 2.5f);
			Assert.True(pause.activeSelf);
			// Female follows from the look choice having been taken automatically.
			Assert.Equal(Gender.Female, LocalPlayer.Instance.GetGender());
			ExecuteEvents.Click(forward);
			Assert.Equal("x2", speed.text);
			// At x2, e1_kind is reached within 10 s, so the answer taken automatically here is the
			// kind one.
			this.RunUntil(() => runtime.State.UniqueName == "e1_kind", 10f);
			Assert.Equal("kind", runtime.StoryController.GetString("answer"));

			// Each press steps the speed on: x2, x5, Debug Blitz, then back to x1.
			ExecuteEvents.Click(forward);
			Assert.Equal("x5", speed.text);
			ExecuteEvents.Click(forward);
			Assert.Equal("Debug Blitz", speed.text);
			ExecuteEvents.Click(forward);
			Assert.Equal("x1", speed.text);
			ExecuteEvents.Click(pause);
			// Pause sets acceleration to kNone and hides the forward button. A second later the
			// line is still shown, and only a tap moves on.
			Assert.Equal(StoryAcceleration.kNone, StoryRuntimeSettings.Instance.StoryAcceleration);
			Assert.False(forward.activeSelf);
			Engine.Run(1f);
			Assert.Equal("Thanks! It was my grandmother's.", this.ShownText);
			this.Tap();
			this.RunUntil(() => this.ShownText == "Alex smiles and writes a number on a napkin.", 1f);
		}
	}
}
