/*
 * Runs StateMachineRuntime over a controller built from a JSON bundle. The constructor writes that
 * bundle into DataPath and loads it through AssetBundleManager, and Dispose shuts the manager down
 * again. Engine.Frame advances game time before each Update, which is what lets the one-second
 * ExitTime condition pass. The tests cover starting on a clone, the timed transition with its
 * enter and exit events, pause and continue, and disposing from inside a callback.
 */
namespace Tests.StateMachine
{
	using System.IO;
	using AssetSystem.AssetBundles;
	using elbeRo.StateMachine;
	using UnityEngine;
	using Xunit;

	/// <summary>
	/// A two-state machine from a bundle file: A sets "visited" and leaves for B after one second
	/// (an ExitTime condition).
	/// </summary>
	public class StateMachineRuntimeTests : GameTest
	{
		/// <summary>
		/// Entries are keyed by name and refer to each other by those names, and $type gives the
		/// class to build. SetVisited writes true into visited, and Wait holds AtoB for 1.0 second
		/// of scaled time, since unscaled is false.
		/// </summary>
		private const string Bundle = @"{
			""Machine"": { ""$type"": ""elbeRo.StateMachine.StateMachineController"", ""rootGraph"": ""Graph"", ""parameters"": [ ""visited"" ] },
			""visited"": { ""$type"": ""elbeRo.StateMachine.Parameters.SerializedParameter"", ""type"": ""Bool"", ""controller"": ""Machine"" },
			""Graph"": { ""$type"": ""elbeRo.StateMachine.SerializedStateMachine"", ""controller"": ""Machine"", ""nodes"": [ ""A"", ""B"" ], ""defaultNode"": ""A"" },
			""A"": { ""$type"": ""elbeRo.StateMachine.SerializedState"", ""parent"": ""Graph"", ""actions"": [ ""SetVisited"" ], ""transitions"": [ ""AtoB"" ] },
			""SetVisited"": { ""$type"": ""elbeRo.StateMachine.Actions.Parameter.SetBool"", ""parent"": ""A"", ""parameter"": { ""parameter"": ""visited"", ""constant"": false }, ""value"": { ""value"": true } },
			""AtoB"": { ""$type"": ""elbeRo.StateMachine.SerializedTransition"", ""source"": ""A"", ""destination"": ""B"", ""conditions"": [ ""Wait"" ] },
			""Wait"": { ""$type"": ""elbeRo.StateMachine.Conditions.ExitTime"", ""parent"": ""AtoB"", ""time"": { ""value"": 1.0 }, ""unscaled"": { ""value"": false } },
			""B"": { ""$type"": ""elbeRo.StateMachine.SerializedState"", ""parent"": ""Graph"" }
		}";

		private readonly StateMachineController template;

		public StateMachineRuntimeTests()
		{
			// The bundle file is written before SetSourceAssetBundleURL and Initialize point the
			// manager at DataPath and load "machine".
			File.WriteAllText(Path.Combine(Directory.CreateDirectory(this.DataPath).FullName, "machine.json"), Bundle);
			AssetBundleManager.SetSourceAssetBundleURL(this.DataPath);
			AssetBundleManager.Initialize();
			AssetBundleManager.LoadAssetBundle("machine");
			// One template is shared by a test's runtimes; each runtime works on its own
			// controller, as the first test checks.
			this.template = (StateMachineController)AssetBundleManager.GetLoadedAssetBundle("machine", out string error).LoadAsset("Machine", typeof(StateMachineController));
		}

		public override void Dispose()
		{
			// The manager is shut down before the base Dispose, so the next test's constructor
			// initializes it afresh.
			AssetBundleManager.Shutdown();
			base.Dispose();
		}

		[Fact]
		public void StartEntersTheDefaultStateOfACloneAndRunsItsActions()
		{
			StateMachineRuntime runtime = new StateMachineRuntime(this.template);

			runtime.Start();

			Assert.Equal("A", runtime.State.UniqueName);
			// NotSame, together with the template's visited staying false, shows that the action
			// ran on a clone and left the template untouched.
			Assert.NotSame(this.template, runtime.Controller);
			Assert.True(runtime.Controller.GetBool("visited"));
			Assert.False(this.template.GetBool("visited"));
		}

		[Fact]
		public void UpdateWaitsForTheConditionThenFollowsTheTransition()
		{
			StateMachineRuntime runtime = new StateMachineRuntime(this.template);
			string log = string.Empty;
			runtime.OnStateExit += (r, state, next) => log += "exit " + state.UniqueName + ";";
			runtime.OnStateEnter += (r, state, last) => log += "enter " + state.UniqueName + ";";
			runtime.Start();

			// 0.5 s is under the 1.0 s exit time, so A holds. A further 0.6 s makes 1.1 s in
			// total, and the next Update follows AtoB.
			Engine.Frame(0.5f);
			runtime.Update();
			Assert.Equal("A", runtime.State.UniqueName);

			Engine.Frame(0.6f);
			runtime.Update();
			Assert.Equal("B", runtime.State.UniqueName);
			// A is entered at Start, then left before B is entered.
			Assert.Equal("enter A;exit A;enter B;", log);
		}

		[Fact]
		public void APausedRuntimeStaysUntilContinued()
		{
			StateMachineRuntime runtime = new StateMachineRuntime(this.template);
			runtime.Start();
			runtime.Pause();

			// Two seconds pass while paused and A still holds. After Continue, a single Update
			// with no new frame moves to B, so the time spent paused still counted toward the
			// condition.
			Engine.Frame(2f);
			runtime.Update();
			Assert.Equal("A", runtime.State.UniqueName);

			runtime.Continue();
			runtime.Update();
			Assert.Equal("B", runtime.State.UniqueName);
		}

		[Fact]
		public void ARuntimeDisposedFromItsOwnEnterCallbackStopsCleanly()
		{
			StateMachineRuntime runtime = new StateMachineRuntime(this.template);
			int entered = 0;
			// The handler disposes the runtime on entering A, so the later Update must not reach
			// B. After it, entered stays 1, the runtime has stopped, its state is null and the
			// controller no longer refers back to it.
			runtime.OnStateEnter += (r, state, last) => { entered++; r.Dispose(); };

			runtime.Start();
			Engine.Frame(2f);
			runtime.Update();

			Assert.Equal(1, entered);
			Assert.False(runtime.IsRunning);
			Assert.Null(runtime.State);
			Assert.Null(runtime.Controller.Runtime);
		}
	}
}
