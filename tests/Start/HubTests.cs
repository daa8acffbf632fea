/*
 * Works the story hub's season list and episode cards. Next and previous buttons move between
 * cards, and a coming-soon season shows its description instead of episodes. A locked story's
 * unlock button sits under a grey-out that answers Locked. Finishing the first story's last
 * episode through LocalPlayer must then show the second story with an unlock button and no
 * grey-out.
 */
namespace Tests.Start
{
	using System.Collections.Generic;
	using GarneNia.Platform;
	using GarneNia.Platform.Data;
	using GarneNia.Player;
	using GarneNia.StorySystem;
	using Xunit;

	public sealed class HubTests : HostTest
	{
		[Fact]
		public void NextAndPreviousStoryButtonsSelectTheEpisodeCards()
		{
			this.Click("nextStoryButton");
			Assert.Contains("text descriptionText: Alex takes you to the beach.", this.Look());
			Assert.Contains("button previousStoryButton", this.Look());
			// The last card has no next button.
			Assert.DoesNotContain("button nextStoryButton", this.Look());

			this.Click("previousStoryButton");
			Assert.Contains("text descriptionText: You meet Alex in a cafe on a rainy morning.", this.Look());
			Assert.DoesNotContain("button previousStoryButton", this.Look());
		}

		[Fact]
		public void ASeasonComingSoonShowsItsDescriptionInsteadOfEpisodes()
		{
			this.Click("seasonItemPrefab(Clone)#3");

			List<string> screen = this.Look();
			Assert.Contains("text seasonNameText: Season 2", screen);
			Assert.Contains("text descriptionText: Coming soon: a summer of festivals by the sea.", screen);
			Assert.DoesNotContain("text storyNameText: A rainy morning", screen);
		}

		[Fact]
		public void APressOnALockedStorysUnlockButtonLandsOnTheGreyOutOverItAndAnswersLocked()
		{
			this.Click("seasonItemPrefab(Clone)#2");
			// Look does not list the covered button, yet Click below still finds it, and the press
			// lands on the grey-out over it.
			Assert.DoesNotContain("button unlockButton", this.Look());

			this.Click("unlockButton");

			List<string> screen = this.Look();
			Assert.Contains("text headlineText: Locked", screen);
			Assert.DoesNotContain("[StoryUnlockDialog]", screen);
		}

		[Fact]
		public void FinishingTheLastEpisodeOfTheFirstStoryUnlocksTheSecondStory()
		{
			this.Click("seasonItemPrefab(Clone)#2");
			Assert.Contains("button greyOutBlocker", this.Look());
			EpisodeMetadata last = EconomySettings.Instance.GetMetadata<EpisodeMetadata>("STORY_01_EP_02");
			// The episode is unlocked first so that its record can be loaded and finished.
			LocalPlayer.Instance.UnlockEpisode(last);
			this.Wait(1f);
			((StoryRecord)LocalPlayer.Instance.Record.Stories.LoadOrCreateRecord(last)).SetCurrentNodeToLastNode();

			LocalPlayer.Instance.FinishEpisode(last);
			this.Wait(1f);
			// Closes the finish dialog before the season is selected again.
			this.Click("closeButton");
			// Selecting the season again redraws its cards in their new state.
			this.Click("seasonItemPrefab(Clone)#2");

			List<string> screen = this.Look();
			Assert.Contains("text storyNameText: Opening day", screen);
			Assert.Contains("button unlockButton", screen);
			Assert.DoesNotContain("button greyOutBlocker", screen);
		}
	}
}
