namespace Tests.Platform
{
	using System;
	using System.IO;
	using elbeRo.UI.Window;
	using GarneNia.Platform.BaaS.Requests;
	using GarneNia.Platform.ChilliConnect;
	using GarneNia.Player;
	using GarneNia.UI.Dialogs;
	using UnityEngine;

	/// <summary>A fresh BaaS server and an unpaying store; the player logs in through the game's requests.</summary>
	public abstract class PlatformTest : GameTest
	{
		protected PlatformTest()
		{
			DirectoryInfo dir = new DirectoryInfo(AppContext.BaseDirectory);
			while (!Directory.Exists(Path.Combine(dir.FullName, "tests", "Platform", "Resources")))
				dir = dir.Parent;
			Resources.Root = Path.Combine(this.DataPath, "Resources");
			Directory.CreateDirectory(Resources.Root);
			foreach (string file in Directory.GetFiles(Path.Combine(dir.FullName, "src", "Resources")))
				File.Copy(file, Path.Combine(Resources.Root, Path.GetFileName(file)));
			foreach (string file in Directory.GetFiles(Path.Combine(dir.FullName, "tests", "Platform", "Resources")))
				File.Copy(file, Path.Combine(Resources.Root, Path.GetFileName(file)), true);
			GameObject manager = new GameObject("MenuManager");
			SceneWiring.AddComponent<MenuManager>(manager);
			SceneWiring.AddComponent<ProgressDialog>(new GameObject("ProgressDialog"));
		}

		/// <summary>Logs the local player in, loads the catalog and the balances and starts the metrics session.</summary>
		protected void LogIn()
		{
			LocalPlayer.Instance.SetRecord(LocalPlayer.LoadRecord());
			RequestQueue queue = new RequestQueue();
			queue.Enqueue(new CreateOrLoginPlayerRequest());
			queue.Enqueue(new SynchronizeCloudDataRequest(LocalPlayer.Instance, false));
			queue.Enqueue(new GetPlayerCurrencyBalanceRequest(LocalPlayer.Instance));
			queue.Enqueue(new StartSessionRequest());
			bool done = false;
			queue.OnFinished += q => done = true;
			elbeRo.General.Coroutine.Create(queue.Request());
			this.RunUntil(() => done);
			Xunit.Assert.True(ChilliConnectManager.SessionStarted);
		}

		/// <summary>Sends the request and runs frames until it is done.</summary>
		protected void Run(IRequest request)
		{
			bool done = false;
			RequestManager.SendRequest(request, r => done = true);
			this.RunUntil(() => done);
		}

		protected void RunFrames(int frames)
		{
			for (int i = 0; i < frames; i++)
				Engine.Frame(0.1f);
		}

		protected void RunUntil(Func<bool> condition, int frames = 600)
		{
			for (int i = 0; i < frames && !condition(); i++)
				Engine.Frame(0.1f);
			Xunit.Assert.True(condition(), "still waiting after " + frames + " frames");
		}
	}
}
