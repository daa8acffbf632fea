/*
 * Builds the Facebook SDK example scene and drives its IMGUI buttons and fields through
 * Host.Screen. It checks that the app link call succeeds and that paying for a typed product is
 * declined, with the error shown as a label.
 */
namespace Tests.Start
{
	using System.Collections.Generic;
	using UnityEngine;
	using Xunit;
	using Scenes = Host.Scenes;
	using Screen = Host.Screen;

	/// <summary>The Facebook SDK's example scene, as the host's --facebook-example starts it, used through its IMGUI controls.</summary>
	public sealed class FacebookExampleTests : GameTest
	{
		[Fact]
		public void GetAppLinkSucceedsAndPayOfTheTypedProductIsDeclined()
		{
			Scenes.BuildExample();
			// One frame lets the example draw its controls before they are clicked.
			Engine.Frame(1f / 30f);

			// A false result here means no control with that label was found.
			Assert.True(Screen.Click("Get App Link"));
			Assert.True(Screen.Type("Product", "gems_pack_small"));
			Assert.True(Screen.Click("Call Pay"));

			List<string> screen = Screen.Look();
			Assert.Contains("gui Label: AppLinks: Success - Check log for details", screen);
			Assert.Contains("gui Label: Pay: Error - Check log for details", screen);
			Assert.Contains("gui Label: {\"error\":\"Payment declined: no payment is made for gems_pack_small.\"}", screen);
		}
	}
}
