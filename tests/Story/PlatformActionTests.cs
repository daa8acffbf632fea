/*
 * Checks what episode nodes ask of the platform, read back through Advertisement.Shown, the events
 * HostTest.Tracked returns, the achievement database, the Helpshift rate alerts and PlayerPrefs.
 */
namespace Tests.Story
{
	using System.Linq;
	using ChilliConnect;
	using GarneNia.Platform.Social;
	using GarneNia.UI.Dialogs;
	using Helpshift;
	using Tests.Start;
	using UnityEngine;
	using UnityEngine.Advertisements;
	using Xunit;
	using IStoryRecord = GarneNia.StorySystem.IStoryRecord;

	/// <summary>The ad, achievement, tracking event and rate dialog the episodes' nodes ask for.</summary>
	public sealed class PlatformActionTests : StoryTest
	{
		[Fact]
		public void TheFirstEpisodeShowsItsAdTracksItsEventAndMeetingAlex()
		{
			IStoryRecord record = this.StartEpisode("STORY_01_EP_01");

			// Starting the first episode shows the pre-episode ad before any tap, and ADWATCHED is
			// tracked.
			Assert.Equal(new[] { "preEpisode" }, Advertisement.Shown);
			Assert.Contains("ADWATCHED", HostTest.Tracked().Select(e => e.Type));
			Engine.Frame(0.1f);
			this.Tap();
			this.Pick("Josie");
			this.Type("inputField", "Ann");
			this.Click("confirmButton");
			this.Tap();
			this.Tap();
			this.Pick("Nice umbrella!");
			this.TapUntil(() => record.Runtime == null);

			// The last episode_choice event carries "cafe" as its answer, from the umbrella pick.
			MetricsEventDesc tracked = HostTest.Tracked().Last(e => e.Type == "episode_choice");
			Assert.Equal("cafe", tracked.Parameters["answer"]);
			AchievementSettings metAlex = AchievementsDatabase.GetAchievements().OfType<AchievementSettings>().Single(a => a.EventName == "met_alex");
			Assert.Equal(1f, metAlex.Progress);
			Assert.True(AchievementsManager.Instance.HasUnlockedAchievement(metAlex.AchievementsId));
			// Tracking more progress after the unlock leaves progress at 1.
			AchievementsManager.TrackAchievement("met_alex", 5f);
			Assert.Equal(1f, metAlex.Progress);
		}

		[Fact]
		public void TheSecondEpisodeEndsWithTheRateDialogOnceAndTheAfterEpisodeAd()
		{
			// Alerts are counted before the test, and the checks compare against that count.
			int alerts = HelpshiftSdk.getInstance().RateAppAlertsShown.Count;
			IStoryRecord record = this.ResumeEpisode("STORY_01_EP_02", "e2_end");
			this.RunUntil(() => record.Runtime == null, 5f);

			Assert.Equal(alerts + 1, HelpshiftSdk.getInstance().RateAppAlertsShown.Count);
			Assert.StartsWith("market://details?id=", HelpshiftSdk.getInstance().RateAppAlertsShown.Last());
			Assert.Equal(1, PlayerPrefs.GetInt(RateAppDialog.NumberOfTimesShownKey));
			Assert.Equal(new[] { "postEpisode" }, Advertisement.Shown);
			Assert.Equal(1f, AchievementsDatabase.GetAchievements().OfType<AchievementSettings>().Single(a => a.EventName == "finish_episode").Progress);

			// Finishing the episode a second time adds no rate alert, and the shown count stays at
			// 1.
			record = this.ResumeEpisode("STORY_01_EP_02", "e2_end");
			this.RunUntil(() => record.Runtime == null, 5f);

			Assert.Equal(alerts + 1, HelpshiftSdk.getInstance().RateAppAlertsShown.Count);
			Assert.Equal(1, PlayerPrefs.GetInt(RateAppDialog.NumberOfTimesShownKey));
		}
	}
}
