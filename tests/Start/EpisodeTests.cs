/*
 * Plays the first episode through the host screen. Tapping the blocker advances lines, choice
 * buttons pick options, and the name prompt takes typed text. The tests play through to the finish
 * dialog and its reward, check that a tap closes the control menu that opens after a line has
 * waited, and check that an empty name is refused and asked for again.
 */
namespace Tests.Start
{
	using System.Collections.Generic;
	using Xunit;

	public sealed class EpisodeTests : HostTest
	{
		[Fact]
		public void FirstEpisodePlaysThroughTheChoicesToTheFinishDialogWithItsReward()
		{
			this.Click("playButton#1");
			// Five seconds let the episode load before the first tap.
			this.Wait(5f);
			this.Click("blocker");
			this.Click("choiceButton(Clone)#2");
			this.Type("inputField", "Sam");
			this.Click("confirmButton");
			Assert.Contains("text text: Hi! Is this seat free, mister?", this.Look());
			this.Click("blocker");
			List<string> lines = this.Look();
			Assert.Contains("text text: Sure, sit down. I am Sam.", lines);
			// The typed name appears both inside the line and as its own text element.
			Assert.Contains("text text: Sam", lines);
			this.Click("blocker");
			this.Click("choiceButton(Clone)#1");
			Assert.Contains("text text: Thanks! It was my grandmother's.", this.Look());
			this.Click("blocker");
			this.Click("blocker");

			List<string> screen = this.Look();
			Assert.Contains("[StoryFinishDialog]", screen);
			Assert.Contains("text gemsRewardText: +2 GEMS", screen);
			Assert.Contains("text progressText: 100%", screen);
		}

		[Fact]
		public void ATapClosesTheControlMenuThatOpensAfterALineHasWaited()
		{
			this.Click("playButton#1");
			// Nine seconds without input let the control menu open.
			this.Wait(9f);
			Assert.Contains("button screenshotButton", this.Look());
			this.Click("background");
			this.Wait(1f);

			Assert.DoesNotContain("button screenshotButton", this.Look());
		}

		[Fact]
		public void AnEmptyNameIsRefusedAndAskedForAgainBeforeAnyLine()
		{
			this.Click("playButton#1");
			this.Wait(5f);
			this.Click("blocker");
			this.Click("choiceButton(Clone)#1");
			this.Type("inputField", "");
			this.Click("confirmButton");
			Assert.Contains("text messageText: This name is not allowed. Please choose another one.", this.Look());
			this.Click("buttonPrefab(Clone)");

			List<string> screen = this.Look();
			Assert.Contains("[InputMessageBox]", screen);
			// The story has not gone past the name prompt.
			Assert.DoesNotContain("text text: Hi! Is this seat free, miss?", screen);
		}
	}
}
