namespace Tests.Start
{
	using Xunit;

	public sealed class HubTests : HostTest
	{
		[Fact]
		public void NextAndPreviousStoryButtonsSelectTheEpisodeCards()
		{
			this.Click("nextStoryButton");
			Assert.Contains("text descriptionText: Alex takes you to the beach.", this.Look());
			Assert.Contains("button previousStoryButton", this.Look());
			Assert.DoesNotContain("button nextStoryButton", this.Look());

			this.Click("previousStoryButton");
			Assert.Contains("text descriptionText: You meet Alex in a cafe on a rainy morning.", this.Look());
			Assert.DoesNotContain("button previousStoryButton", this.Look());
		}
	}
}
