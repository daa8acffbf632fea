/*
 * Plays the first episode up to a choice and checks that the tracked CHOICESELECTED event carries
 * the season's name key.
 */
namespace Tests.Start
{
	using System.Linq;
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

			Assert.Equal("Season.S01.Name", HostTest.Tracked().First(e => e.Type == "CHOICESELECTED").Parameters["Season"]);
		}
	}
}
