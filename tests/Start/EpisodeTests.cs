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
			this.Wait(5f);
			this.Click("blocker");
			this.Click("choiceButton(Clone)#2");
			Assert.Contains("text text: Hi! Is this seat free, mister?", this.Look());
			this.Click("blocker");
			Assert.Contains("text text: Sure, sit down. I am Joe.", this.Look());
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
	}
}
