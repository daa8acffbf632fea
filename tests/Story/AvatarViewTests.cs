/*
 * Plays episodes through StoryTest's helpers and inspects the AvatarView objects under the story
 * view: the NPC view in the first episode, the player view in the second. The sprite names on the
 * avatar instance's renderer and images show which skin, expression or hair is drawn.
 */
namespace Tests.Story
{
	using GarneNia.Character;
	using GarneNia.StorySystem.Views;
	using UnityEngine;
	using UnityEngine.UI;
	using Xunit;
	using IStoryRecord = GarneNia.StorySystem.IStoryRecord;
	using StoryRuntime = GarneNia.StorySystem.StoryRuntime;

	/// <summary>The avatar views show the characters on stage under their tags, in their skin, expression and customization.</summary>
	public sealed class AvatarViewTests : StoryTest
	{
		[Fact]
		public void AlexStandsInTheNpcAvatarInHisSkinAndExpressionUntilTheEpisodeEnds()
		{
			// The NPC view is looked up before the episode starts, and it then holds whichever
			// character the story puts there.
			AvatarView npc = this.View.transform.Find("npcAvatar").GetComponent<AvatarView>();
			IStoryRecord record = this.StartEpisode("STORY_01_EP_01");
			Engine.Frame(0.1f);
			// Gets past the opening line, the look choice and the name entry, so Alex is on stage
			// for the checks below.
			this.Tap();
			this.Pick("Josie");
			this.Type("inputField", "Ann");
			this.Click("confirmButton");

			Assert.Equal("AlexCharacter", npc.CurrentCharacter.Settings.name);
			Assert.Equal("alex_body_default", npc.AvatarInstance.GetComponentInChildren<SpriteRenderer>().sprite.name);
			Assert.Equal("alex_face_happy", npc.AvatarInstance.GetComponentInChildren<Image>().sprite.name);
			this.Tap();
			this.Tap();
			this.Pick("Buy Alex a coffee.");
			// The casual body sprite is in place once the coffee line is reached, so taking the
			// coffee choice changes Alex's skin.
			this.RunUntil(() => this.ShownText == "A coffee for me? You are the best!", 5f);
			Assert.Equal("alex_body_casual", npc.AvatarInstance.GetComponentInChildren<SpriteRenderer>().sprite.name);

			// Tapping on until the record has no runtime plays the episode to its end, after which
			// the view holds no character.
			this.TapUntil(() => record.Runtime == null);
			Assert.Null(npc.CurrentCharacter);
		}

		[Fact]
		public void ThePlayersAvatarShowsTheChosenHairAndColourFlippedToFaceAlex()
		{
			// Resumes at the look node and picks hair, colour and a male avatar by choice name
			// instead of tapping.
			IStoryRecord record = this.ResumeEpisode("STORY_01_EP_02", "e2_look");
			StoryRuntime runtime = (StoryRuntime)record.Runtime;
			this.Choose(runtime, "e2_c_long_hair");
			this.Choose(runtime, "e2_c_red");
			this.Choose(runtime, "e2_c_avatar_male");
			Engine.Frame(0.1f);

			AvatarView player = this.View.transform.Find("playerAvatar").GetComponent<AvatarView>();
			Assert.Equal("player_male_avatar", player.AvatarInstance.GetComponent<AvatarRuntime>().Avatar.name);
			Image hair = player.AvatarInstance.transform.Find("Hair").GetComponentInChildren<Image>();
			Assert.Equal("hair_long", hair.sprite.name);
			Assert.Equal(new Color(0.8f, 0.1f, 0.1f, 1f), hair.color);
			// A negative x scale mirrors the avatar horizontally.
			Assert.Equal(-1f, player.AvatarInstance.transform.localScale.x);
			// The hair and the face draw with a material of their own; the shared UI default stays as it is.
			Image face = player.AvatarInstance.transform.Find("Face").GetComponentInChildren<Image>();
			Assert.NotSame(face.defaultMaterial, face.material);
			Assert.NotSame(hair.defaultMaterial, hair.material);
		}
	}
}
