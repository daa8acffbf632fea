using System;
using System.Collections;
using UnityEngine;

namespace elbeRo.General
{
	/// <summary>
	/// A coroutine that any class can start: it runs on a hidden runner object that survives scene
	/// loads, can be paused, continued and killed, and reports when it is done.
	/// Nested IEnumerators and yield instructions are waited on as in a MonoBehaviour coroutine.
	/// </summary>
	public sealed class Coroutine
	{
		private static Runner runner;

		private readonly IEnumerator routine;
		private UnityEngine.Coroutine handle;
		private bool started;
		private bool killed;

		private Coroutine(IEnumerator routine)
		{
			this.routine = routine;
		}

		/// <summary>
		/// Raised once when the coroutine ends; the argument is true when it was killed.
		/// </summary>
		public event Action<bool> OnJobComplete;

		/// <summary>
		/// True from Start until the routine ends or is killed.
		/// </summary>
		public bool IsRunning { get; private set; }

		/// <summary>
		/// True while paused; the routine does not advance.
		/// </summary>
		public bool IsPaused { get; private set; }

		/// <summary>
		/// Creates a coroutine for the routine and, unless told otherwise, starts it. The routine
		/// takes its first step in the next frame, so handlers added right after Create are called.
		/// onJobComplete, when given, is added to OnJobComplete.
		/// </summary>
		public static Coroutine Create(IEnumerator routine, bool shouldStart = true, Action<bool> onJobComplete = null)
		{
			Coroutine coroutine = new Coroutine(routine);
			coroutine.OnJobComplete += onJobComplete;

			if (shouldStart)
			{
				coroutine.Start();
			}

			return coroutine;
		}

		/// <summary>
		/// Calls the action at the end of the current frame.
		/// </summary>
		public static void WaitForEndOfFrame(Action action)
		{
			Create(InvokeAtEndOfFrame(action));
		}

		/// <summary>
		/// Starts the routine; a coroutine runs once, so later calls do nothing.
		/// </summary>
		public void Start()
		{
			if (started)
			{
				return;
			}

			started = true;
			IsRunning = true;
			handle = GetRunner().StartCoroutine(Run());
		}

		/// <summary>
		/// Stops the routine for good; OnJobComplete is raised with true.
		/// </summary>
		public void KillCoroutine()
		{
			if (!IsRunning)
			{
				return;
			}

			killed = true;
			IsRunning = false;

			if (runner != null && handle != null)
			{
				runner.StopCoroutine(handle);
			}

			Complete();
		}

		/// <summary>
		/// Holds the routine where it is until Continue.
		/// </summary>
		public void Pause()
		{
			IsPaused = true;
		}

		/// <summary>
		/// Lets a paused routine go on.
		/// </summary>
		public void Continue()
		{
			IsPaused = false;
		}

		/// <summary>
		/// True while the coroutine runs.
		/// </summary>
		public static implicit operator bool(Coroutine coroutine)
		{
			return coroutine != null && coroutine.IsRunning;
		}

		private IEnumerator Run()
		{
			yield return null;

			while (IsRunning)
			{
				if (IsPaused)
				{
					yield return null;
				}
				else if (routine.MoveNext())
				{
					yield return routine.Current;
				}
				else
				{
					IsRunning = false;
					Complete();
				}
			}
		}

		private void Complete()
		{
			Action<bool> handler = OnJobComplete;
			OnJobComplete = null;

			if (handler != null)
			{
				handler(killed);
			}
		}

		private static IEnumerator InvokeAtEndOfFrame(Action action)
		{
			yield return new WaitForEndOfFrame();

			action();
		}

		private static Runner GetRunner()
		{
			if (runner == null)
			{
				GameObject go = new GameObject("Coroutines");
				go.hideFlags = HideFlags.HideAndDontSave;
				UnityEngine.Object.DontDestroyOnLoad(go);
				runner = go.AddComponent<Runner>();
			}

			return runner;
		}

		/// <summary>
		/// The hidden component the coroutines run on.
		/// </summary>
		[AddComponentMenu("")]
		private sealed class Runner : MonoBehaviour
		{
		}
	}
}
