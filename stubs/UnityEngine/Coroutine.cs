// Stand-in of the Unity engine (not the engine): coroutines and the things they wait on.
namespace UnityEngine
{
	using System;
	using System.Collections;
	using System.Collections.Generic;

	public class YieldInstruction { }

	public sealed class Coroutine : YieldInstruction
	{
		private readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		private readonly MonoBehaviour owner;
		private object waitingOn;
		private float waitUntil;
		private bool waitingForTime;
		private bool waitingForRealtime;
		private int resumeFrame;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine)
		{
			this.owner = owner;
			this.Routine = routine;
			this.MethodName = routine.GetType().Name.Split('>')[0].TrimStart('<');
			this.stack.Push(routine);
		}

		internal IEnumerator Routine { get; private set; }

		internal string MethodName { get; private set; }

		internal bool Done { get; private set; }

		internal void Stop()
		{
			this.Done = true;
			this.owner.Coroutines.Remove(this);
		}

		/// <summary>Runs the coroutine until its next yield that has to wait.</summary>
		internal void Step()
		{
			while (!this.Done)
			{
				if (!this.Ready())
					return;
				IEnumerator top = this.stack.Peek();
				bool more;
				try
				{
					more = top.MoveNext();
				}
				catch (Exception e)
				{
					Debug.LogException(e);
					this.Stop();
					return;
				}
				if (this.Done)
					return;
				if (!more)
				{
					this.stack.Pop();
					if (this.stack.Count == 0)
					{
						this.Stop();
						return;
					}
					continue;
				}
				object current = top.Current;
				// Null, WaitForEndOfFrame and WaitForFixedUpdate all resume on the next frame
				// here; Unity resumes the latter two at the end of this frame and after the next
				// physics step.
				if (current == null || current is WaitForEndOfFrame || current is WaitForFixedUpdate)
				{
					this.resumeFrame = Time.frameCount + 1;
					return;
				}
				if (current is IEnumerator nested)
				{
					this.stack.Push(nested);
					continue;
				}
				if (current is WaitForSeconds seconds)
				{
					this.waitingForTime = true;
					this.waitUntil = Time.time + seconds.Seconds;
					return;
				}
				if (current is WaitForSecondsRealtime realtime)
				{
					this.waitingForRealtime = true;
					this.waitUntil = Time.realtimeSinceStartup + realtime.waitTime;
					return;
				}
				// An object of any type not handled above lets the routine go on in this same
				// step; Unity waits one frame for it.
				this.waitingOn = current;
				if (!this.Ready())
					return;
			}
		}

		private bool Ready()
		{
			if (this.waitingForTime)
			{
				if (Time.time < this.waitUntil)
					return false;
				this.waitingForTime = false;
			}
			if (this.waitingForRealtime)
			{
				if (Time.realtimeSinceStartup < this.waitUntil)
					return false;
				this.waitingForRealtime = false;
			}
			if (Time.frameCount < this.resumeFrame)
				return false;
			object on = this.waitingOn;
			if (on == null)
				return true;
			bool done;
			if (on is Coroutine other)
				done = other.Done;
			else if (on is CustomYieldInstruction custom)
				done = !custom.keepWaiting;
			else if (on is AsyncOperation operation)
				done = operation.isDone;
			else
				done = true;
			if (done)
				this.waitingOn = null;
			return done;
		}

	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float Seconds;

		public WaitForSeconds(float seconds) { this.Seconds = seconds; }
	}

	public class WaitForSecondsRealtime : CustomYieldInstruction
	{
		private float until = -1f;

		public float waitTime { get; set; }

		public override bool keepWaiting
		{
			get
			{
				if (this.until < 0f)
					this.until = Time.realtimeSinceStartup + this.waitTime;
				return Time.realtimeSinceStartup < this.until;
			}
		}
	}

	public sealed class WaitForEndOfFrame : YieldInstruction { }

	public sealed class WaitForFixedUpdate : YieldInstruction { }

	public abstract class CustomYieldInstruction : IEnumerator
	{
		public abstract bool keepWaiting { get; }

		public object Current { get { return null; } }

		public bool MoveNext() { return this.keepWaiting; }

		public virtual void Reset() { }
	}

	public sealed class WaitUntil : CustomYieldInstruction
	{
		private readonly Func<bool> predicate;

		public WaitUntil(Func<bool> predicate) { this.predicate = predicate; }

		public override bool keepWaiting { get { return !this.predicate(); } }
	}

	/// <summary>
	/// No constructor takes the predicate here, unlike Unity's WaitWhile(Func&lt;bool&gt;).
	/// </summary>
	public sealed class WaitWhile : CustomYieldInstruction
	{
		private readonly Func<bool> predicate;

		public override bool keepWaiting { get { return this.predicate(); } }
	}

	public class AsyncOperation : YieldInstruction
	{
		public bool isDone { get; internal set; } = true;

		public float progress { get; internal set; } = 1f;

	}
}
