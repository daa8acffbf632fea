namespace Tests.Platform
{
	using GarneNia.Platform.Social;
	using GooglePlayGames;
	using Xunit;

	public sealed class AchievementsManagerTests : PlatformTest
	{
		[Fact]
		public void TrackedProgressIsReportedClampedToItsTarget()
		{
			AchievementsManager manager = AchievementsManager.Instance;
			Assert.True(manager.IsAuthenticated);

			AchievementsManager.TrackAchievement("met_alex", 5);

			AchievementSettings metAlex = (AchievementSettings)manager.Achievements[1];
			Assert.Equal(1f, metAlex.Progress);
			Assert.True(manager.HasUnlockedAchievement(metAlex.AchievementsId));
			double percent = -1;
			PlayGamesPlatform.Instance.LoadAchievements(all => percent = System.Linq.Enumerable.Single(all, a => a.id == metAlex.AchievementsReportId).percentCompleted);
			Assert.Equal(100.0, percent);
		}
	}
}
