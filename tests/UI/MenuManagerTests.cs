/*
 * After Escape is released and half a second passes, the hub still shows and the splash screen
 * doesn't.
 */
namespace Tests.UI
{
	using Tests.Start;
	using UnityEngine;
	using Xunit;

	public sealed class MenuManagerTests : HostTest
	{
		[Fact]
		public void TheHubForgetsTheSplashScreenSoTheBackKeyStaysThere()
		{
			Input.ReleaseKey(KeyCode.Escape);
			this.Wait(0.5f);

			Assert.Contains("[StoryHub]", this.Look());
			Assert.DoesNotContain("[SplashScreen]", this.Look());
		}
	}
}
