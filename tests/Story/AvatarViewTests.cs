namespace Tests.Story
{
	using System.Collections.Generic;
	using GarneNia.Character;
	using GarneNia.Scripts.StorySystem.Views;
	using GarneNia.StorySystem.Views;
	using UnityEngine;
	using UnityEngine.UI;
	using Xunit;
	using IStoryRecord = GarneNia.StorySystem.IStoryRecord;

	/// <summary>Job 6: the avatar views of the story view show the character on stage under their tag, in its skin and expression.</summary>
	public sealed class AvatarViewTests : StoryTest
	{
		[Fact]
		public void TheAvatarViewsShowAlexAndThePlayerUnderTheirTagsAndFollowTheirLooks()
		{
			AvatarView npc = this.AddView<AvatarView>("npcAvatar");
			StoryTest.Set(npc, "storyTag", "NPC");
			StoryTest.Set(npc, "flip", true);
			npc.gameObject.SetActive(false);
			AvatarImageView player = this.AddView<AvatarImageView>("playerAvatar");
			StoryTest.Set(player, "storyTag", "Player");
			GameObject frame = new GameObject("frame");
			frame.transform.SetParent(player.transform);
			Image image = frame.AddComponent<Image>();
			image.enabled = false;
			StoryTest.Set(player, "_avatarImageList", new List<Image> { image });
			player.gameObject.SetActive(false);
			this.AddNodeViews();
			IStoryRecord record = this.StartEpisode("STORY_01_EP_01");
			Engine.Frame(0.1f);
			this.Tap();
			this.Pick("Josie");

			Assert.Equal("Hi! Is this seat free, miss?", this.ShownText);
			Assert.True(npc.gameObject.activeSelf);
			Assert.Equal("AlexCharacter", npc.CurrentCharacter.Settings.name);
			Assert.Equal("alex_avatar", npc.AvatarInstance.GetComponent<AvatarRuntime>().Avatar.name);
			Assert.Equal("alex_body_default", npc.AvatarInstance.GetComponentInChildren<SpriteRenderer>().sprite.name);
			Assert.Equal("alex_face_happy", npc.AvatarInstance.GetComponentInChildren<Image>().sprite.name);
			Assert.Equal(-1f, npc.AvatarInstance.transform.localScale.x);
			Assert.False(player.gameObject.activeSelf);

			this.Tap();
			Assert.Equal("Sure, sit down. I am Josie.", this.ShownText);
			Assert.True(player.gameObject.activeSelf);
			Assert.True(image.enabled);
			Assert.Equal("player_female_avatar", player.AvatarInstance.GetComponent<AvatarRuntime>().Avatar.name);
			this.Tap();
			this.Pick("Buy Alex a coffee.");
			this.RunUntil(() => this.ShownText == "A coffee for me? You are the best!", 5f);
			Assert.Equal("alex_body_casual", npc.AvatarInstance.GetComponentInChildren<SpriteRenderer>().sprite.name);

			this.Tap();
			this.RunUntil(() => this.ShownText == "Alex smiles and writes a number on a napkin.", 1f);
			this.Tap();
			this.RunUntil(() => record.Runtime == null, 5f);
			Assert.Null(npc.CurrentCharacter);
			Assert.True(npc.AvatarInstance == null);
		}
	}
}
