/*
 * Builds the loader scene with the main scene's build registered and runs 40 frames at 30 per
 * second, collecting every progress label. It checks the distinct percentages in order and that
 * the splash screen has replaced the loader.
 */
namespace Tests.Start
{
	using System.Collections.Generic;
	using System.Linq;
	using UnityEngine;
	using UnityEngine.SceneManagement;
	using Xunit;
	using Scene = Host.Scene;
	using Scenes = Host.Scenes;
	using Screen = Host.Screen;

	/// <summary>The game's first scene, as the host starts it: the loader loads the main scene.</summary>
	public sealed class LoaderTests : GameTest
	{
		[Fact]
		public void TheLoaderShowsTheLoadsProgressThenTheSplashScreenTakesItsPlace()
		{
			// Loading Main builds the host's scene.
			SceneManager.Builds["Main"] = Scene.Build;
			Scenes.BuildLoader();
			List<string> shown = new List<string>();
			for (int frame = 0; frame < 40; frame++)
			{
				Engine.Frame(1f / 30f);
				shown.AddRange(Screen.Look().Select(line => line.Trim()).Where(line => line.StartsWith("text progressPercentage")));
			}

			// Distinct keeps first-seen order, so the values must appear as 0, 30, 60 and then 90
			// percent. The last word of each line is the value.
			Assert.Equal(new[] { "0%", "30%", "60%", "90%" }, shown.Distinct().Select(line => line.Split(' ').Last()));
			Assert.DoesNotContain("[SceneLoader]", Screen.Look());
			Assert.Contains("[SplashScreen]", Screen.Look());
		}
	}
}
