namespace Tests.Player
{
	using AssetSystem.AssetBundles;
	using GarneNia.Platform;
	using GarneNia.Platform.ChilliConnect;
	using GarneNia.Platform.Data;
	using GarneNia.Player;
	using GarneNia.UI.Dialogs;
	using StoryTime.Characters;
	using StoryTime.StoryStateMachine;
	using Xunit;

	public sealed class LocalPlayerTests : PlayerTest
	{
		private static EpisodeMetadata Episode(string key)
		{
			return EconomySettings.Instance.GetMetadata<EpisodeMetadata>(key);
		}

		[Fact]
		public void FirstStartLogsInLoadsTheBundlesAndInitializes()
		{
			this.Load();

			string error;
			Assert.True(ChilliConnectManager.SessionStarted);
			Assert.NotNull(AssetBundleManager.GetLoadedAssetBundle("stories", out error));
			Assert.NotNull(CharacterManager.RecordFactory);
			Assert.NotNull(StoryRuntimeManager.RuntimeFactory);
			Assert.Equal(3, LocalPlayer.Instance.Record.Tickets);
		}

		[Fact]
		public void SaveAndAFreshLoadGiveBackTheSameRecord()
		{
			this.Load();
			LocalPlayer player = LocalPlayer.Instance;
			player.SetName("Mara");
			player.SetPlayerCharacter(GameSettings.Instance.PlayerMaleCharacter);
			Assert.True(player.StartEpisode(Episode("STORY_01_EP_01")));
			this.RunFrames(20);
			GarneNia.StorySystem.StoryRecord story = Episode("STORY_01_EP_01").PlayerEpisodeRecord;
			Assert.True(story.GetProgress() > 0f);
			int state = story.CurrentStateUniqueHash;
			int characters = player.Record.Characters.ToArray().Length;
			player.Save();
			this.RunFrames(5);

			player.Load();
			this.RunUntil(() => player.IsInitialized);

			Assert.Equal("Mara", player.Record.PlayerName);
			Assert.Equal(GameSettings.Instance.PlayerMaleCharacter, player.Record.PlayerCharacterRecord.Settings);
			Assert.Equal(characters, player.Record.Characters.ToArray().Length);
			Assert.Equal(state, Episode("STORY_01_EP_01").PlayerEpisodeRecord.CurrentStateUniqueHash);
			Assert.Equal(10, player.Record.Gems);
			Assert.Equal(3, player.Record.Tickets);
		}

		[Fact]
		public void FinishingAnEpisodeMarksItFinishedAndMakesTheNextPlayable()
		{
			this.Load();
			EpisodeMetadata first = Episode("STORY_01_EP_01");
			EpisodeMetadata second = Episode("STORY_01_EP_02");
			Assert.False(second.IsEpisodePlayable);
			Assert.True(LocalPlayer.Instance.StartEpisode(first));

			first.PlayerEpisodeRecord.SetCurrentNodeToLastNode();
			LocalPlayer.Instance.FinishEpisode(first);
			this.RunFrames(20);

			Assert.True(first.PlayerEpisodeRecord.IsFinished);
			Assert.True(second.IsEpisodePlayable);
			Assert.False(second.IsEpisodeUnlocked);
			Assert.True(StoryFinishDialog.Instance.gameObject.activeSelf);
		}

		[Fact]
		public void ResettingAnEpisodeRestoresItsStart()
		{
			this.Load();
			EpisodeMetadata first = Episode("STORY_01_EP_01");
			Assert.True(LocalPlayer.Instance.StartEpisode(first));
			GarneNia.StorySystem.StoryRecord record = first.PlayerEpisodeRecord;
			record.SetCurrentNodeToLastNode();
			bool? reset = null;

			LocalPlayer.Instance.ResetEpisode(first, ok => reset = ok);
			this.RunUntil(() => reset.HasValue);

			Assert.True(reset.Value);
			Assert.Equal(0f, record.GetProgress());
			Assert.Equal(2, LocalPlayer.Instance.Record.Tickets);
		}
	}
}
