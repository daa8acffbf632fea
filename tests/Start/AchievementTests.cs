/*
 * Unlocks an achievement through the development build's debug console. It follows the unlock to
 * Play Games, to Facebook app events and to the options' achievements button. While Play Games is
 * toggled off the report stays pending, and toggling it back on sends the full progress.
 */
namespace Tests.Start
{
	using System.Linq;
	using Facebook.Unity;
	using GarneNia.Platform.Social;
	using GooglePlayGames;
	using Xunit;

	public sealed class AchievementTests : HostTest
	{
		/// <summary>The consoles are a development build's.</summary>
		public AchievementTests() : base(true)
		{
		}

		[Fact]
		public void AchievementEarnedSignedOutIsSentWhenTheOptionsSignInAgain()
		{
			this.Click("optionsButton");
			// Toggles Play Games off, so the unlock below cannot be reported yet.
			this.Click("googlePlayServicesToggle");
			this.Click("Unlock#2");
			Assert.Equal(0.0, AchievementTests.PlayGamesProgress("CgkI_met_alex"));

			this.Click("googlePlayServicesToggle");

			Assert.Equal(100.0, AchievementTests.PlayGamesProgress("CgkI_met_alex"));
			// Once the report is sent, the achievement has none pending.
			Assert.False(AchievementsManager.Instance.GetAchievement(a => a.AchievementsReportId == "CgkI_met_alex").IsReportPending);
		}

		[Fact]
		public void UnlockedAchievementReachesTracking()
		{
			this.Click("Unlock#2");

			Assert.Contains(FB.LoggedAppEvents, e => e.Name == "fb_mobile_achievement_unlocked" && (string)e.Parameters["AchievementID"] == "ach_met_alex");
		}

		[Fact]
		public void OptionsAchievementsButtonShowsPlayGamesAchievements()
		{
			this.Click("optionsButton");
			this.Click("achievementsButton");

			Assert.Equal(new[] { "achievements" }, PlayGamesPlatform.Instance.Shown);
		}

		/// <summary>The progress Play Games holds for the achievement, 0 when it holds none.</summary>
		private static double PlayGamesProgress(string id)
		{
			double percent = 0;
			// Returns what the callback has set by then: the first match's percentCompleted, or 0
			// when nothing matches.
			PlayGamesPlatform.Instance.LoadAchievements(all => percent = all.Where(a => a.id == id).Select(a => a.percentCompleted).FirstOrDefault());
			return percent;
		}
	}
}
