/*
 * Each test opens one console of the debug console by clicking its tab label in a host built as a
 * development build, then clicks one command by its label. It checks the result through the lists
 * that the notification and ad classes keep, the local player's record, or the saved preferences.
 * Controls are found in GUI.Controls by their label, and selection grids by their Kind.
 */
namespace Tests.Debugging
{
	using com.obvonex.unityandroidnotifications;
	using elbeRo.Platform;
	using GarneNia.Platform;
	using GarneNia.Platform.Data;
	using GarneNia.Player;
	using Tests.Start;
	using UnityEngine;
	using UnityEngine.Advertisements;
	using Xunit;

	/// <summary>Each console of the scene's debug console opened by its tab, one command clicked.</summary>
	public sealed class ConsoleTests : HostTest
	{
		/// <summary>The consoles are a development build's.</summary>
		public ConsoleTests() : base(true)
		{
		}

		[Fact]
		public void TabsNameEveryConsoleAndOnlyTheChosenOneIsDrawn()
		{
			this.Click("Notifications");

			// The tabs form a selection grid, and only the Notifications console's commands are
			// drawn, so the Ads console's "Show preEpisode" is absent.
			Assert.Contains(GUI.Controls, c => c.Kind.StartsWith("SelectionGrid") && c.Label == "Player");
			Assert.Contains(GUI.Controls, c => c.Label == "Schedule Notifications");
			Assert.DoesNotContain(GUI.Controls, c => c.Label == "Show preEpisode");
		}

		[Fact]
		public void NotificationsConsoleSchedulesTheTestNotification()
		{
			// Cleared first so that entries left by earlier tests don't count toward the single
			// expected notification.
			UnityNotificationManager.Scheduled.Clear();
			this.Click("Notifications");

			this.Click("Schedule Notifications");

			Assert.Single(UnityNotificationManager.Scheduled);
		}

		[Fact]
		public void AdsConsoleShowsThePlacement()
		{
			// Cleared first, so the list holds only what this test's click shows.
			Advertisement.Shown.Clear();
			this.Click("Ads");

			this.Click("Show midEpisode");

			Assert.Equal(new[] { "midEpisode" }, Advertisement.Shown);
		}

		[Fact]
		public void PlayerConsoleChangesGemsSavesAndDeletesTheLocalSave()
		{
			this.Click("Player");
			this.Click("+ 10 Gems");
			this.Click("- 1 Gem");

			// The record starts at 10 gems here: 10 + 10 - 1 gives 19.
			Assert.Equal(19, LocalPlayer.Instance.Record.Gems);
			// The gem clicks have saved the record under "PlayerRecord" by now, so the delete has
			// a saved record to remove.
			Assert.NotNull(PlayerPrefsManager.GetString("PlayerRecord", null));
			this.Click("Delete Local Save Game");
			Assert.Null(PlayerPrefsManager.GetString("PlayerRecord", null));
		}

		[Fact]
		public void StoriesConsoleUnlocksAndLocksAnEpisode()
		{
			EpisodeMetadata second = EconomySettings.Instance.GetMetadata<EpisodeMetadata>("STORY_01_EP_02");
			this.Click("Stories");

			this.Click("Unlock#2");
			// The unlock completes on later frames rather than within the click, so the test waits
			// until the episode reads unlocked and the ticket count reads 2.
			this.RunUntil(() => second.IsEpisodeUnlocked && LocalPlayer.Instance.Record.Tickets == 2);
			this.Click("Lock#2");
			this.RunUntil(() => !second.IsEpisodeUnlocked);
		}
	}
}
