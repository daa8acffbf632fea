/*
 * Drives coroutines frame by frame through the test engine. It checks that a coroutine advances
 * one step per frame and reports completion once, with a flag that says whether it was killed. It
 * also checks that a killed coroutine stops, a paused one holds still, and an inner enumerator it
 * yields runs to its end before the outer one goes on. Every check reads the shared steps counter.
 */
namespace Tests.Framework
{
	using System.Collections;
	using UnityEngine;
	using Xunit;
	using Coroutine = elbeRo.General.Coroutine;

	public sealed class CoroutineTests : GameTest
	{
		/// <summary>
		/// Counts the steps taken by every enumerator in the test. xUnit makes a new instance for
		/// each test, so it starts at zero.
		/// </summary>
		private int steps;

		[Fact]
		public void StartedTwiceRunsOnceAndReportsOnce()
		{
			Coroutine coroutine = Coroutine.Create(this.Count(3));
			int completions = 0;
			bool wasKilled = true;
			coroutine.OnJobComplete += killed => { completions++; wasKilled = killed; };
			// The other tests never call Start, so Create already runs the coroutine. This is a
			// second start, and it must not make the coroutine run or report twice.
			coroutine.Start();

			// Count increments before its first yield, so one 0.1 s frame gives one step.
			Engine.Frame(0.1f);
			Assert.Equal(1, this.steps);
			// Ten more frames are more than the two steps left, so the enumerator ends and reports
			// with killed false.
			Engine.Run(1f, 0.1f);

			Assert.Equal(3, this.steps);
			Assert.Equal(1, completions);
			Assert.False(wasKilled);
			Assert.False(coroutine.IsRunning);
		}

		[Fact]
		public void KilledCoroutineStopsAndReportsKilled()
		{
			Coroutine coroutine = Coroutine.Create(this.Count(int.MaxValue));
			bool wasKilled = false;
			coroutine.OnJobComplete += killed => wasKilled = killed;
			// Three frames let the endless counter take some steps before it is killed.
			Engine.Run(0.3f, 0.1f);
			int stepsWhenKilled = this.steps;

			coroutine.KillCoroutine();
			Engine.Run(0.5f, 0.1f);

			Assert.True(stepsWhenKilled > 0);
			Assert.Equal(stepsWhenKilled, this.steps);
			Assert.True(wasKilled);
			// The coroutine converts to false once it has been killed.
			Assert.False(coroutine);
		}

		[Fact]
		public void PausedCoroutineWaitsUntilContinued()
		{
			Coroutine coroutine = Coroutine.Create(this.Count(int.MaxValue));
			coroutine.Pause();
			Engine.Run(0.5f, 0.1f);
			Assert.Equal(0, this.steps);

			coroutine.Continue();
			Engine.Run(0.5f, 0.1f);

			Assert.True(this.steps > 0);
		}

		[Fact]
		public void NestedRoutineRunsBeforeTheOuterGoesOn()
		{
			Coroutine.Create(this.Outer());

			Engine.Run(1f, 0.1f);

			// 3 steps from the inner Count plus 1 from Outer after it resumes gives 4.
			Assert.Equal(4, this.steps);
		}

		private IEnumerator Outer()
		{
			yield return this.Count(3);
			// Runs only after the yielded Count has finished all 3 of its steps.
			Assert.Equal(3, this.steps);
			this.steps++;
		}

		private IEnumerator Count(int times)
		{
			for (int i = 0; i < times; i++)
			{
				this.steps++;
				yield return null;
			}
		}
	}
}
