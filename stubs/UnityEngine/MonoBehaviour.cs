// Stand-in of the Unity engine (not the engine): the base of the game's scripts, with coroutines and Invoke.
namespace UnityEngine
{
	using System;
	using System.Collections;
	using System.Collections.Generic;

	public class MonoBehaviour : Behaviour
	{
		internal readonly List<Coroutine> Coroutines = new List<Coroutine>();
		internal bool Started;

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

		public void StopCoroutine(Coroutine routine)
		{
			if (routine != null)
				routine.Stop();
		}

		public void StopAllCoroutines()
		{
			foreach (Coroutine c in this.Coroutines.ToArray())
				c.Stop();
		}

		public void CancelInvoke() { Engine.Invokes.RemoveAll(i => i.Target == this); }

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
