/*
 * Drives the first episode through the story view and checks the side effects. Sounds are found as
 * live AudioObjectComponent objects. The rude answer's drop in affinity and relationship shows up
 * with its particles and effect objects. A premium choice is refused when the player holds 3 gems.
 */
namespace Tests.Story
{
	using System.Linq;
	using elbeRo.Audio;
	using elbeRo.EffectSystem;
	using GarneNia.Player;
	using GarneNia.UI.Dialogs.Story;
	using UnityEngine;
	using UnityEngine.EventSystems;
	using Xunit;
	using StoryRuntime = GarneNia.StorySystem.StoryRuntime;

	/// <summary>Lines and their sounds, an answer's affinity and relationship with their particles, a premium choice refused.</summary>
	public sealed class DialogueTests : StoryTest
	{
		[Fact]
		public void ATapAndAChoicePlayTheirSounds()
		{
			this.StartEpisode("STORY_01_EP_01");
			Engine.Frame(0.1f);

			// Each sound is looked up by name among the live AudioObjectComponent objects straight
			// after its click.
			ExecuteEvents.Click(StoryTest.Get<GameObject>(this.View, "blocker"));
			Assert.Contains("tapSfx", Object.FindObjectsOfType<AudioObjectComponent>().Select(s => s.Audio.name));
			Engine.Frame(0.1f);
			ExecuteEvents.Click(this.View.GetComponentInChildren<TextChoiceButton>().gameObject);
			Assert.Contains("defaultChoiceSfx", Object.FindObjectsOfType<AudioObjectComponent>().Select(s => s.Audio.name));
		}

		[Fact]
		public void ARudeAnswerDropsAffinityAndRelationshipWithTheirParticlesAndAlexThinks()
		{
			GarneNia.StorySystem.IStoryRecord record = this.StartEpisode("STORY_01_EP_01");
			Engine.Frame(0.1f);
			this.Tap();
			this.Pick("Josie");
			this.Type("inputField", "Ann");
			this.Click("confirmButton");
			this.Tap();
			this.Tap();

			this.Pick("You are dripping on my table.");

			Assert.Equal("Oh. Sorry.", this.ShownText);
			Assert.True(this.View.transform.Find("bubbles/thinkingBubble").gameObject.activeSelf);
			// After the rude answer, affinity is 0 and the relationship to Alex is -10.
			Assert.Equal(0, ((StoryRuntime)record.Runtime).StoryController.GetInt("affinity"));
			ParticleSystem negative = this.View.GetComponentInChildren<AffinityView>().NegativeAffinityPS;
			// GetParticles fills the 20-slot buffer and returns how many particles are alive: 12
			// here.
			Assert.Equal(12, negative.GetParticles(new ParticleSystem.Particle[20]));
			GarneNia.Character.ICharacterRecord alex = ((StoryRuntime)record.Runtime).FindFirstCharacter(c => c.Tag == "NPC").Record;
			Assert.Equal(-10f, LocalPlayer.Instance.Record.PlayerCharacterRecord.GetRelationshipTo(alex));
			// The only EffectComponent objects alive are two relation-decrease effects.
			Assert.Equal(new[] { "fx_ui_relation_decrease", "fx_ui_relation_decrease" }, Object.FindObjectsOfType<EffectComponent>().Select(e => e.name));
		}

		[Fact]
		public void APremiumChoiceTheGemsDoNotCoverIsRefusedWithAMessage()
		{
			// Three gems do not cover the coffee choice, so the runtime stays on e1_question and
			// the balance is unchanged.
			LocalPlayer.Instance.SetGems(3);
			GarneNia.StorySystem.IStoryRecord record = this.ResumeEpisode("STORY_01_EP_01", "e1_question");
			Engine.Frame(0.1f);

			this.Pick("Buy Alex a coffee.");
			Engine.Run(1f);

			Assert.Equal("e1_question", record.Runtime.State.UniqueName);
			Assert.Equal(3, LocalPlayer.Instance.Record.Gems);
			Assert.Contains("text messageText: " + elbeRo.Localization.Localizer.Get("MessageBox.Message.InsufficientGems"), this.Look());
			// Once the message box is dismissed, a free choice still moves the story on within a
			// second.
			this.Click("buttonPrefab(Clone)#2");
			this.Pick("Nice umbrella!");
			this.RunUntil(() => this.ShownText == "Thanks! It was my grandmother's.", 1f);
		}
	}
}
