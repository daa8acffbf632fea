using UnityEngine;
using StoryTime.StoryStateMachine.Actions;
using GarneNia.Rendering;
using GarneNia.Attributes;
using StoryTime.StoryStateMachine;
using elbeRo.StateMachine;

#if UNITY_EDITOR
using elbeRo.StateMachine.Actions;
#endif

namespace GarneNia.StorySystem.Actions.Graphics
{
	[AddComponentMenu("Raltarix/Graphics/Graphics: Set Background")]
	public sealed class SetBackground : AbstractGraphicsAction
	{
		[SerializeField]
		[BackgroundField]
		private BackgroundSettings background = null;

		[SerializeField]
		private string animationName = string.Empty;

		public BackgroundSettings Background
		{
			get { return background; }
			set { background = value; }
		}

		public string AnimationName
		{
			get { return animationName; }
			set { animationName = value; }
		}

		#region AbstractAction Interface Implementations

		/// <inheritdoc />
		public override void OnStateEnter()
		{
			base.OnStateEnter();

			(Runtime as StoryRuntime).SetBackground(background);

			Background bg = BackgroundManager.Current;

			if (bg != null)
			{
				Animator bgAni = bg.GetComponent<Animator>();

				if (bgAni != null)
				{
					Animation.Animator.AnimationIdleBroadcaster[] behaviors = bgAni.GetBehaviours<Animation.Animator.AnimationIdleBroadcaster>();

					if (behaviors != null && behaviors.Length > 0)
					{
						Runtime.Pause();

						int length = behaviors.Length;

						for (int i = 0; i < length; ++i)
						{
							behaviors[i].OnIdle += () => { Runtime.Continue(); };
						}
					}

					bgAni.SetTrigger(animationName);
				}
			}
		}
		#endregion
	}
}
