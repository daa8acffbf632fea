namespace Tests.Debugging
{
	using System.Linq;
	using com.obvonex.unityandroidnotifications;
	using elbeRo.Debugging.Console;
	using elbeRo.Platform;
	using GarneNia.Character;
	using GarneNia.Platform;
	using GarneNia.Platform.Data;
	using GarneNia.Platform.Social;
	using GarneNia.Player;
	using GooglePlayGames;
	using StoryTime.Characters;
	using Tests.Player;
	using UnityEngine;
	using UnityEngine.Advertisements;
	using Xunit;

	/// <summary>Each console opened by its tab in the debug console, one command clicked through its OnGUI.</summary>
	public sealed class ConsoleTests : PlayerTest
	{
		public ConsoleTests()
		{
			SceneWiring.AddComponent<DebugConsole>(new GameObject("DebugConsole"));
		}

		[Fact]
		public void TabsNameEveryConsoleAndOnlyTheChosenOneIsDrawn()
		{
			ConsoleTests.Pass("Notifications");

			Assert.Contains(GUI.Controls, c => c.Kind.StartsWith("SelectionGrid") && c.Label == "Player");
			Assert.Contains(GUI.Controls, c => c.Label == "Schedule Notifications");
			Assert.DoesNotContain(GUI.Controls, c => c.Label == "Show preEpisode");
		}

		[Fact]
		public void NotificationsConsoleSchedulesTheTestNotification()
		{
			UnityNotificationManager.Scheduled.Clear();

			ConsoleTests.Pass("Notifications", "Schedule Notifications");

			Assert.Single(UnityNotificationManager.Scheduled);
		}

		[Fact]
		public void AdsConsoleShowsThePlacement()
		{
			ConsoleTests.NewPlayer();
			Advertisement.Initialize("test", true);
			Advertisement.Shown.Clear();

			ConsoleTests.Pass("Ads", "Show midEpisode");

			Assert.Equal(new[] { "midEpisode" }, Advertisement.Shown);
		}

		[Fact]
		public void PlayerConsoleChangesGemsSavesAndDeletesTheLocalSave()
		{
			ConsoleTests.NewPlayer();

			ConsoleTests.Pass("Player", "+ 10 Gems");
			ConsoleTests.Pass("- 1 Gem");

			Assert.Equal(9, LocalPlayer.Instance.Record.Gems);
			Assert.NotNull(PlayerPrefsManager.GetString("PlayerRecord", null));

			ConsoleTests.Pass("Delete Local Save Game");
			Assert.Null(PlayerPrefsManager.GetString("PlayerRecord", null));
		}

		[Fact]
		public void StoriesConsoleUnlocksAndLocksAnEpisode()
		{
			this.Load();
			EpisodeMetadata second = EconomySettings.Instance.GetMetadata<EpisodeMetadata>("STORY_01_EP_02");
			Assert.False(second.IsEpisodeUnlocked);

			ConsoleTests.Pass("Stories", "Unlock#2");
			this.RunUntil(() => second.IsEpisodeUnlocked);
			this.RunUntil(() => LocalPlayer.Instance.Record.Tickets == 2);

			ConsoleTests.Pass("Lock#2");
			this.RunUntil(() => !second.IsEpisodeUnlocked);
		}

		[Fact]
		public void AchievementsConsoleUnlocksTheAchievementOnPlayGames()
		{
			SceneWiring.AddComponent<AchievementsManager>(new GameObject("AchievementsManager"));
			this.Load();
			AchievementSettings achievement = (AchievementSettings)AchievementsManager.Instance.Achievements[0];
			Assert.False(AchievementsManager.Instance.HasUnlockedAchievement(achievement.AchievementsId));

			ConsoleTests.Pass("Achievements", "Unlock");

			double progress = 0;
			PlayGamesPlatform.Instance.LoadAchievements(all => progress = all.Single(a => a.id == achievement.AchievementsReportId).percentCompleted);
			Assert.Equal(100.0, progress);
			Assert.True(AchievementsManager.Instance.HasUnlockedAchievement(achievement.AchievementsId));
			Assert.False(achievement.IsReportPending);
		}

		/// <summary>Runs one IMGUI pass in which the given labels are clicked.</summary>
		private static void Pass(params string[] clicks)
		{
			foreach (string label in clicks)
			{
				GUI.Click(label);
			}

			GUI.BeginPass();
			Engine.Broadcast("OnGUI");
		}

		/// <summary>A fresh local player record, of a player character with a plain avatar.</summary>
		private static void NewPlayer()
		{
			Avatar avatar = ScriptableObject.CreateInstance<Avatar>();
			avatar.InitialSkin = ScriptableObject.CreateInstance<Skin>();
			AvatarBehaviour behaviour = ScriptableObject.CreateInstance<AvatarBehaviour>();
			behaviour.Avatar = avatar;
			CharacterSettings character = ScriptableObject.CreateInstance<CharacterSettings>();
			character.AddBehaviour(behaviour);
			LocalPlayer.Instance.SetRecord(new LocalPlayerRecord("Josie", character));
		}
	}
}
