// Stand-in of the Unity engine (not the engine): the base of the game's scripts, with coroutines and Invoke.
namespace UnityEngine
{
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using System.Linq;

	public class MonoBehaviour : Behaviour
	{
		internal readonly List<Coroutine> Coroutines = new List<Coroutine>();
		internal bool Started;

		public bool useGUILayout { get; set; } = true;

		public static void print(object message) { Debug.Log(message); }

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			if (routine == null)
				throw new NullReferenceException("routine is null");
			if (!this.gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + this.name + "' is inactive!");
				return null;
			}
			Coroutine coroutine = new Coroutine(this, routine);
			this.Coroutines.Add(coroutine);
			coroutine.Step();
			return coroutine;
		}

		public Coroutine StartCoroutine(string methodName) { return this.StartCoroutine(methodName, null); }

		public Coroutine StartCoroutine(string methodName, object value)
		{
			return this.StartCoroutine((IEnumerator)Messages.Invoke(this, methodName, value == null ? null : new[] { value }));
		}

		public void StopCoroutine(Coroutine routine)
		{
			if (routine != null)
				routine.Stop();
		}

		public void StopCoroutine(IEnumerator routine)
		{
			foreach (Coroutine c in this.Coroutines.Where(c => c.Routine == routine).ToArray())
				c.Stop();
		}

		public void StopCoroutine(string methodName)
		{
			foreach (Coroutine c in this.Coroutines.Where(c => c.MethodName == methodName).ToArray())
				c.Stop();
		}

		public void StopAllCoroutines()
		{
			foreach (Coroutine c in this.Coroutines.ToArray())
				c.Stop();
		}

		public void Invoke(string methodName, float time) { this.InvokeRepeating(methodName, time, -1f); }

		public void InvokeRepeating(string methodName, float time, float repeatRate)
		{
			Engine.Invokes.Add(new Engine.Invocation { Target = this, Method = methodName, Time = Time.time + time, Repeat = repeatRate });
		}

		public void CancelInvoke() { Engine.Invokes.RemoveAll(i => i.Target == this); }

		public void CancelInvoke(string methodName) { Engine.Invokes.RemoveAll(i => i.Target == this && i.Method == methodName); }

		public bool IsInvoking(string methodName) { return Engine.Invokes.Any(i => i.Target == this && i.Method == methodName); }

		internal override void Deactivated()
		{
			base.Deactivated();
			if (!this.gameObject.activeInHierarchy || this.destroyed)
				this.StopAllCoroutines();
		}

		internal override void Removed(bool wasActive)
		{
			base.Removed(wasActive);
			this.StopAllCoroutines();
			this.CancelInvoke();
		}
	}
}
