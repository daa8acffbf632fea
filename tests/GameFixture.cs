namespace Tests
{
	using System;
	using System.IO;
	using UnityEngine;
	using Xunit;

	/// <summary>Runs every test on a fresh scene, clock and data folder; the tests share the engine, so they run one at a time.</summary>
	[Collection("Game")]
	public abstract class GameTest : IDisposable
	{
		protected GameTest()
		{
			this.DataPath = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
			Application.persistentDataPath = this.DataPath;
			Engine.Reset();
		}

		protected string DataPath { get; private set; }

		public virtual void Dispose()
		{
			Engine.Reset();
			Directory.Delete(this.DataPath, true);
		}
	}

	[CollectionDefinition("Game", DisableParallelization = true)]
	public sealed class GameCollection { }
}
