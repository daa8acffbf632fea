/*
 * Checks the first screen after start-up: the splash screen is gone, and the story hub shows the
 * opening season, story and 10 gems. No console "gui" line appears in a player build.
 */
namespace Tests.Start
{
	using System.Collections.Generic;
	using Xunit;

	public sealed class SplashTests : HostTest
	{
		[Fact]
		public void SplashScreenLoadsThePlayerAndOpensTheStoryHub()
		{
			List<string> screen = this.Look();

			Assert.DoesNotContain("[SplashScreen]", screen);
			Assert.Contains("[StoryHub]", screen);
			Assert.Contains("text seasonNameText: Rain and Sun", screen);
			Assert.Contains("text storyNameText: A rainy morning", screen);
			Assert.Contains("text gems: 10", screen);
		}

		[Fact]
		public void APlayersBuildShowsNoConsoleTabs()
		{
			Assert.DoesNotContain(this.Look(), line => line.StartsWith("gui "));
		}
	}
}
