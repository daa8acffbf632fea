namespace Tests.Start
{
	using System.Collections.Generic;
	using System.IO;
	using ChilliConnect;
	using GarneNia.Platform.ChilliConnect;
	using GarneNia.Player;
	using UnityEngine;
	using Xunit;
	using Scene = Host.Scene;

	/// <summary>Starts of the host that share one server file, as starts of the program do.</summary>
	public sealed class SecondStartTests : HostTest
	{
		private readonly string server;

		/// <summary>A development build at the first start, whose player console gives the gems that the second start shows.</summary>
		public SecondStartTests() : base(true)
		{
			this.server = Path.Combine(this.DataPath, "server.json");
			ChilliConnectServer.Open(this.server);
		}

		[Fact]
		public void ASecondStartLogsInTheSamePlayerAndResumesTheSavedNode()
		{
			this.Click("Player");
			this.Click("+ 10 Gems");
			this.Click("playButton#1");
			this.Wait(5f);
			this.Click("blocker");
			this.Click("choiceButton(Clone)#2");
			this.Type("inputField", "Sam");
			this.Click("confirmButton");
			this.Click("blocker");
			this.Click("blocker");
			// At a choice the control menu stays shut, so the phone's back key leaves the story.
			Input.ReleaseKey(KeyCode.Escape);
			this.Wait(0.5f);
			string id = ChilliConnectManager.ChilliConnectId;

			this.Restart(this.DataPath);

			List<string> screen = this.Look();
			Assert.Equal(id, ChilliConnectManager.ChilliConnectId);
			Assert.DoesNotContain("[MessageBoxDialog]", screen);
			Assert.Contains("text progressText: 64%", screen);
			this.Click("playButton#1");
			this.Wait(5f);
			screen = this.Look();
			Assert.Contains("text text: What do you say to Alex?", screen);
			Assert.Contains("text gems: 20", screen);
			Assert.Contains("text tickets: 3", screen);
		}

		[Fact]
		public void FacebookLoginOnASecondDeviceMovesItToThePlayerOfTheFacebookAccount()
		{
			this.Click("optionsButton");
			this.Click("facebookButton");
			this.Wait(5f);
			string id = ChilliConnectManager.ChilliConnectId;
			string second = Path.Combine(this.DataPath, "second");
			this.Restart(second);
			Assert.NotEqual(id, ChilliConnectManager.ChilliConnectId);

			this.Click("optionsButton");
			this.Click("facebookButton");
			this.Wait(5f);
			this.Restart(second);

			Assert.Equal(id, ChilliConnectManager.ChilliConnectId);
		}

		/// <summary>Quits and starts the host again on that data folder with the same server file, as a new process.</summary>
		private void Restart(string dataPath)
		{
			LocalPlayer.Instance.Shutdown();
			Engine.Reset();
			StaticState.Reset();
			Application.persistentDataPath = dataPath;
			Engine.Reset();
			ChilliConnectServer.Open(this.server);
			Scene.Build();
			this.Wait(12f);
		}
	}
}
