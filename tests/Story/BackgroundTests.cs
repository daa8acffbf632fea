/*
 * Walks the second episode to e2_beach and checks what BackgroundManager builds under its "root"
 * child. The beach background carries an effect and a seagull placed at their points, registered
 * on the story controller as "effect" and "background". Setting the cafe background then removes
 * the beach and its objects, leaving a single child under root.
 */
namespace Tests.Story
{
	using elbeRo.EffectSystem;
	using GarneNia.Rendering;
	using UnityEngine;
	using Xunit;
	using StoryRecord = GarneNia.StorySystem.StoryRecord;
	using StoryRuntime = GarneNia.StorySystem.StoryRuntime;

	/// <summary>The background a node sets, with an effect and a prefab at its points of interest; the next one replaces it.</summary>
	public sealed class BackgroundTests : StoryTest
	{
		[Fact]
		public void TheBeachShowsItsEffectAndSeagullAtTheirPointsAndTheCafeReplacesIt()
		{
			StoryRecord record = (StoryRecord)this.StartEpisode("STORY_01_EP_02");
			StoryRuntime runtime = (StoryRuntime)record.Runtime;
			this.RunUntil(() => runtime.State.UniqueName == "e2_beach", 5f);
			this.Tap();

			Background beach = BackgroundManager.Current;
			Transform root = BackgroundManager.Instance.transform.Find("root");
			Assert.Equal("bg_beach", record.Background.name);
			Assert.Same(root, beach.transform.parent);
			Assert.True(beach.gameObject.activeInHierarchy);
			EffectComponent sparkle = beach.GetComponentInChildren<EffectComponent>();
			Assert.Equal("fx_sparkle", sparkle.name);
			Assert.Equal(new Vector3(0f, -2f, 0f), sparkle.transform.position);
			Assert.Same(sparkle, runtime.StoryController.GetObject("effect"));
			GameObject seagull = beach.transform.Find("seagull(Clone)").gameObject;
			Assert.Equal(new Vector3(1.5f, 3f, 0f), seagull.transform.position);
			Assert.Same(seagull, runtime.StoryController.GetObject("background"));

			runtime.SetBackground(Resources.Load<BackgroundSettings>("bg_cafe"));
			// One frame lets the background change take effect before the checks.
			Engine.Frame(0.1f);

			Assert.Equal("bg_cafe", record.Background.name);
			Assert.Equal("bg_cafe_model(Clone)", BackgroundManager.Current.name);
			// Compared with == null rather than Assert.Null, because Unity's overloaded == reports
			// a destroyed object as null.
			Assert.True(beach == null);
			Assert.False(seagull.activeInHierarchy);
			Assert.True(sparkle == null);
			Assert.Equal(1, root.childCount);
		}
	}
}
