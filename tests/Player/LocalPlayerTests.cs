/*
 * Drives LocalPlayer directly on the started host scene. Finishing the first episode must mark it
 * finished, make the second playable but not unlocked, and open the finish dialog. Resetting an
 * episode must set its progress back to zero and report through a callback.
 */
namespace Tests.Player
{
	using GarneNia.Platform;
	using GarneNia.Platform.Data;
	using GarneNia.Player;
	using GarneNia.UI.Dialogs;
	using Tests.Start;
	using Xunit;

	public sealed class LocalPlayerTests : HostTest
	{
		private static EpisodeMetadata Episode(string key)
		{
			// Looks up episode metadata by its key in the economy settings.
			return EconomySettings.Instance.GetMetadata<EpisodeMetadata>(key);
		}

		[Fact]
		public void FinishingAnEpisodeMarksItFinishedAndMakesTheNextPlayable()
		{
			EpisodeMetadata first = Episode("STORY_01_EP_01");
			EpisodeMetadata second = Episode("STORY_01_EP_02");
			Assert.False(second.IsEpisodePlayable);
			Assert.True(LocalPlayer.Instance.StartEpisode(first));

			// Puts the record at its end so that the episode can be finished without being played.
			first.PlayerEpisodeRecord.SetCurrentNodeToLastNode();
			LocalPlayer.Instance.FinishEpisode(first);
			// Two seconds of frames give the finish dialog time to open.
			this.Wait(2f);

			Assert.True(first.PlayerEpisodeRecord.IsFinished);
			Assert.True(second.IsEpisodePlayable);
			Assert.False(second.IsEpisodeUnlocked);
			Assert.True(StoryFinishDialog.Instance.gameObject.activeSelf);
		}

		[Fact]
		public void ResettingAnEpisodeRestoresItsStart()
		{
			EpisodeMetadata first = Episode("STORY_01_EP_01");
			Assert.True(LocalPlayer.Instance.StartEpisode(first));
			GarneNia.StorySystem.StoryRecord record = first.PlayerEpisodeRecord;
			record.SetCurrentNodeToLastNode();
			bool? reset = null;

			// The callback reports success, and RunUntil waits until it has been called.
			LocalPlayer.Instance.ResetEpisode(first, ok => reset = ok);
			this.RunUntil(() => reset.HasValue);

			Assert.True(reset.Value);
			Assert.Equal(0f, record.GetProgress());
			Assert.Equal(2, LocalPlayer.Instance.Record.Tickets);
		}
	}
}
