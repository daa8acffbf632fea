using System;

namespace elbeRo.UI.Transition
{
	/// <summary>
	/// Plays all transitions of a container and calls back once every one of them is done.
	/// </summary>
	public static class ITransitionContainerExtension
	{
		/// <summary>
		/// Plays the transitions in.
		/// </summary>
		public static void TweenIn(this ITransitionContainer container, Action onComplete = null)
		{
			Play(container, true, onComplete);
		}

		/// <summary>
		/// Plays the transitions in after the given delay.
		/// </summary>
		public static void TweenIn(this ITransitionContainer container, float delay, Action onComplete = null)
		{
			container.SetDelay(delay);
			Play(container, true, onComplete);
		}

		/// <summary>
		/// Plays the transitions out.
		/// </summary>
		public static void TweenOut(this ITransitionContainer container, Action onComplete = null)
		{
			Play(container, false, onComplete);
		}

		/// <summary>
		/// Sets the delay of every transition of the container.
		/// </summary>
		public static void SetDelay(this ITransitionContainer container, float delay)
		{
			AbstractTransition[] transitions = container.Transitions;
			if (transitions == null)
			{
				return;
			}

			for (int i = 0; i < transitions.Length; i++)
			{
				if (transitions[i])
				{
					transitions[i].Delay = delay;
				}
			}
		}

		private static void Play(ITransitionContainer container, bool tweenIn, Action onComplete)
		{
			AbstractTransition[] transitions = container.Transitions;
			int remaining = 1;

			// The count starts at one so a transition that ends at once cannot call back before
			// the others have started; the last decrement below releases it.
			Action done = () =>
			{
				remaining--;
				if (remaining == 0 && onComplete != null)
				{
					onComplete();
				}
			};

			if (transitions != null)
			{
				for (int i = 0; i < transitions.Length; i++)
				{
					if (!transitions[i])
					{
						continue;
					}

					remaining++;
					if (tweenIn)
					{
						transitions[i].TweenIn(done);
					}
					else
					{
						transitions[i].TweenOut(done);
					}
				}
			}

			done();
		}
	}
}
