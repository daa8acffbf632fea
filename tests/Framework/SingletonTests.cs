namespace Tests.Framework
{
	using elbeRo.Singleton;
	using UnityEngine;
	using Xunit;

	public sealed class SingletonTests : GameTest
	{
		[Fact]
		public void AutoCreatedSingletonIsCreatedOnceOnFirstAccess()
		{
			Assert.Empty(Object.FindObjectsOfType<AutoManager>());

			AutoManager first = AutoManager.Instance;
			AutoManager second = AutoManager.Instance;

			Assert.Same(first, second);
			Assert.Single(Object.FindObjectsOfType<AutoManager>());
			Assert.Equal("AutoManager", first.gameObject.name);
			Assert.Equal(1, first.Awakened);
		}

		[Fact]
		public void AutoCreatedSingletonIsCreatedAgainAfterTheSceneIsGone()
		{
			AutoManager first = AutoManager.Instance;
			Engine.Reset();

			AutoManager second = AutoManager.Instance;

			Assert.NotSame(first, second);
			Assert.True(second);
		}

		public sealed class AutoManager : AutoCreatedMonoBehaviourSingleton<AutoManager>
		{
			public int Awakened;

			protected override void OnAwake()
			{
				this.Awakened++;
			}
		}
	}
}
