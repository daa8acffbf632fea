using System;
using System.Collections;
using UnityEngine;

namespace elbeRo.UI.Transition
{
	/// <summary>
	/// A tween of a UI element that plays in when its window shows and out when it hides. A
	/// subclass applies the progress (0 = out, 1 = in) to the element.
	/// </summary>
	public abstract class AbstractTransition : MonoBehaviour
	{
		[SerializeField]
		private float duration = 0.25f;

		[SerializeField]
		private float delay = 0f;

		private Coroutine running;

		/// <summary>
		/// The seconds the transition waits before it starts.
		/// </summary>
		public float Delay
		{
			get { return delay; }
			set { delay = value; }
		}

		/// <summary>
		/// Plays the transition in, then calls back.
		/// </summary>
		public void TweenIn(Action onComplete)
		{
			Play(1f, onComplete);
		}

		/// <summary>
		/// Plays the transition out, then calls back.
		/// </summary>
		public void TweenOut(Action onComplete)
		{
			Play(0f, onComplete);
		}

		/// <summary>
		/// Sets the element to the given progress: 0 is out, 1 is in.
		/// </summary>
		protected abstract void Apply(float progress);

		private void Play(float target, Action onComplete)
		{
			if (running != null)
			{
				StopCoroutine(running);
				running = null;
			}

			// An element that is not shown has nothing to play: it takes its end state at once.
			if (!isActiveAndEnabled)
			{
				Apply(target);
				if (onComplete != null)
				{
					onComplete();
				}

				return;
			}

			running = StartCoroutine(Run(target, onComplete));
		}

		private IEnumerator Run(float target, Action onComplete)
		{
			if (delay > 0f)
			{
				yield return new WaitForSeconds(delay);
			}

			float start = 1f - target;
			for (float time = 0f; time < duration; time += Time.deltaTime)
			{
				Apply(Mathf.Lerp(start, target, time / duration));
				yield return null;
			}

			Apply(target);
			running = null;
			if (onComplete != null)
			{
				onComplete();
			}
		}
	}
}
