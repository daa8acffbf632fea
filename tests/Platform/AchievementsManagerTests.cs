namespace Tests.Platform
{
	using GarneNia.Platform.Social;
	using GooglePlayGames;
	using UnityEngine;
	using Xunit;

	public sealed class AchievementsManagerTests : PlatformTest
	{
		[Fact]
		public void TrackedProgressIsReportedClampedToItsTarget()
		{
			AchievementsManager manager = SceneWiring.AddComponent<AchievementsManager>(new GameObject("AchievementsManager"));
			this.RunFrames(1);
			Assert.True(manager.IsAuthenticated);

			AchievementsManager.TrackAchievement("EpisodeFinished", 1);
			Assert.Equal(100.0 / 3, this.Reported(), 3);
			Assert.False(manager.HasUnlockedAchievement("ThreeEpisodes"));

			AchievementsManager.TrackAchievement("EpisodeFinished", 5);
			Assert.Equal(3f, ((AchievementSettings)manager.Achievements[0]).Progress);
			Assert.Equal(100.0, this.Reported());
			Assert.True(manager.HasUnlockedAchievement("ThreeEpisodes"));
		}

		private double Reported()
		{
			double percent = -1;
			PlayGamesPlatform.Instance.LoadAchievements(all =>
			{
				foreach (var achievement in all)
					if (achievement.id == "achievement_three_episodes")
						percent = achievement.percentCompleted;
			});
			return percent;
		}
	}
}
