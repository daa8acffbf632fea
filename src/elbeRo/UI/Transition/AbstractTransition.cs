namespace elbeRo.UI.Transition
{
	using System;
	using System.Collections;
	using UnityEngine;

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
			get { return this.delay; }
			set { this.delay = value; }
		}

		/// <summary>
		/// Plays the transition in, then calls back.
		/// </summary>
		public void TweenIn(Action onComplete)
		{
			this.Play(1f, onComplete);
		}

		/// <summary>
		/// Plays the transition out, then calls back.
		/// </summary>
		public void TweenOut(Action onComplete)
		{
			this.Play(0f, onComplete);
		}

		/// <summary>
		/// Sets the element to the given progress: 0 is out, 1 is in.
		/// </summary>
		protected abstract void Apply(float progress);

		private void Play(float target, Action onComplete)
		{
			if (this.running != null)
			{
				this.StopCoroutine(this.running);
				this.running = null;
			}

			// An element that is not shown has nothing to play: it takes its end state at once.
			if (!this.isActiveAndEnabled)
			{
				this.Apply(target);
				if (onComplete != null)
				{
					onComplete();
				}

				return;
			}

			this.running = this.StartCoroutine(this.Run(target, onComplete));
		}

		private IEnumerator Run(float target, Action onComplete)
		{
			if (this.delay > 0f)
			{
				yield return new WaitForSeconds(this.delay);
			}

			float start = 1f - target;
			for (float time = 0f; time < this.duration; time += Time.deltaTime)
			{
				this.Apply(Mathf.Lerp(start, target, time / this.duration));
				yield return null;
			}

			this.Apply(target);
			this.running = null;
			if (onComplete != null)
			{
				onComplete();
			}
		}
	}
}
