/*
 * Finishes the first episode through LocalPlayer and then presses the finish dialog's
 * double-reward button. It checks that the ad shown is the episodeComplete placement and that the
 * gems go up.
 */
namespace Tests.Platform
{
	using System.Linq;
	using GarneNia.Platform;
	using GarneNia.Platform.Data;
	using GarneNia.Player;
	using UnityEngine.Advertisements;
	using Xunit;

	public sealed class AdsManagerTests : PlatformTest
	{
		[Fact]
		public void TheFinishDialogsAdDoublesTheEpisodesReward()
		{
			EpisodeMetadata first = EconomySettings.Instance.GetMetadata<EpisodeMetadata>("STORY_01_EP_01");
			LocalPlayer.Instance.StartEpisode(first);
			first.PlayerEpisodeRecord.SetCurrentNodeToLastNode();
			LocalPlayer.Instance.FinishEpisode(first);
			this.Wait(2f);
			// Finishing leaves 12 gems, and the ad adds 2 more for 14.
			Assert.Equal(12, LocalPlayer.Instance.Record.Gems);

			this.Click("doubleRewardButton");

			Assert.Equal("episodeComplete", Advertisement.Shown.Last());
			Assert.Equal(14, LocalPlayer.Instance.Record.Gems);
		}
	}
}
