/*
 * Shows and changes the story playback speed held in the StoryRuntimeSettings singleton. Awake
 * syncs the controls with the stored speed and subscribes to background press and release and to
 * both button clicks. In debug builds, while acceleration is off, holding the background for
 * PressTimeForAcceleration seconds switches it on at x1 through a coroutine that a release stops.
 * The fast forward button cycles x1, x2, x5, Debug Blitz and back to x1, and pause turns
 * acceleration off. While a choice node is active the controls are hidden, and they are restored
 * from the stored setting when it exits.
 */
using GarneNia.Debugging;
using GarneNia.StorySystem;
using elbeRo.UI.UGUI;
using StoryTime.StoryStateMachine;
using StoryTime.StoryStateMachine.Nodes;
using StoryTime.StoryStateMachine.View;
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace GarneNia.UI.Dialogs.Story
{
	[AddComponentMenu("Raltarix/Views/Story Views: Fast Forward Controller View")]
	public class FastForwardControllerView : AbstractStoryNodeView
	{
		[SerializeField]
		[elbeRo.AssetVerifier.Attributes.VerifyNotNull]
		[Header("Runtime Control")]
		private GameObject background;

		[SerializeField]
		[elbeRo.AssetVerifier.Attributes.VerifyNotNull]
		private GameObject pauseButton;

		[SerializeField]
		[elbeRo.AssetVerifier.Attributes.VerifyNotNull]
		private GameObject fastForwardButton;

		[SerializeField]
		[elbeRo.AssetVerifier.Attributes.VerifyNotNull]
		private Text fastForwardSpeedText;

		/// <summary>
		/// Handle of the running hold timer, kept so that a new press or a release can stop it.
		/// </summary>
		private Coroutine pressedCoroutine;

		protected override void Awake()
		{
			base.Awake();

			UpdateUI(StoryRuntimeSettings.Instance.StoryAcceleration);

			UGUIEventListener.Get(background).onPointerDown += HandleBackgroundPressedEvent;
			UGUIEventListener.Get(background).onPointerUp += HandleBackgroundReleasedEvent;

			UGUIEventListener.Get(pauseButton).onPointerClick += HandlePauseButtonPressedEvent;
			UGUIEventListener.Get(fastForwardButton).onPointerClick += HandleFastForwardButtonPressedEvent;
		}

		private void HideUI()
		{
			pauseButton.SetActive(false);
			fastForwardButton.SetActive(false);
			fastForwardSpeedText.gameObject.SetActive(false);
		}

		private void UpdateUI(StoryAcceleration acceleration)
		{
			// kNone hides the pause button, the fast forward button and the speed label together,
			// and any other value shows all three. The label text is written only for the four
			// speeds tested below.
			bool forwardingAvailable = acceleration != StoryAcceleration.kNone;

			pauseButton.SetActive(forwardingAvailable);
			fastForwardButton.SetActive(forwardingAvailable);
			fastForwardSpeedText.gameObject.SetActive(forwardingAvailable);

			if (acceleration == StoryAcceleration.kTimesOne)
			{
				fastForwardSpeedText.text = "x1";
			}
			else if (acceleration == StoryAcceleration.kTimesTwo)
			{
				fastForwardSpeedText.text = "x2";
			}
			else if (acceleration == StoryAcceleration.kTimesFive)
			{
				fastForwardSpeedText.text = "x5";
			}
			else if (acceleration == StoryAcceleration.kDebugBlitz)
			{
				fastForwardSpeedText.text = "Debug Blitz";
			}
		}

		/// <summary>
		/// Adds the frame's Time.deltaTime once per frame until the configured press time is
		/// reached. For example, with 1.5 seconds at 60 frames per second this takes about 90
		/// frames before acceleration is set to x1.
		/// </summary>
		private IEnumerator StartMeasuringPressedTime()
		{
			float time = 0f;

			float requiredWaitTime = StoryRuntimeSettings.Instance.PressTimeForAcceleration;
			while (time < requiredWaitTime)
			{
				time += Time.deltaTime;
				yield return null;
			}

			StoryRuntimeSettings.Instance.StoryAcceleration = StoryAcceleration.kTimesOne;
			UpdateUI(StoryRuntimeSettings.Instance.StoryAcceleration);
		}

		private void HandleBackgroundPressedEvent(GameObject button)
		{
			// A press starts a timer only in debug builds and only while acceleration is off. Any
			// earlier timer is stopped first, so only one can run.
			if ((FDebug.IsDebugBuild) && (StoryRuntimeSettings.Instance.StoryAcceleration == StoryAcceleration.kNone))
			{
				if (pressedCoroutine != null)
				{
					StopCoroutine(pressedCoroutine);
				}

				pressedCoroutine = StartCoroutine(StartMeasuringPressedTime());
			}
		}

		private void HandleBackgroundReleasedEvent(GameObject button)
		{
			// Releasing before the wait has elapsed stops the timer, so the speed stays unchanged.
			if (pressedCoroutine != null)
			{
				StopCoroutine(pressedCoroutine);
			}
		}

		private void HandlePauseButtonPressedEvent(GameObject button)
		{
			StoryRuntimeSettings.Instance.StoryAcceleration = StoryAcceleration.kNone;
			UpdateUI(StoryRuntimeSettings.Instance.StoryAcceleration);
		}

		private void HandleFastForwardButtonPressedEvent(GameObject button)
		{
			StoryRuntimeSettings storyRuntimeSettings = StoryRuntimeSettings.Instance;

			// Each click moves to the next speed in the cycle. With kNone no case matches and the
			// value stays the same, but UpdateUI hides this button in that state.
			switch (storyRuntimeSettings.StoryAcceleration)
			{
				case StoryAcceleration.kTimesOne:
					storyRuntimeSettings.StoryAcceleration = StoryAcceleration.kTimesTwo;
					break;
				case StoryAcceleration.kTimesTwo:
					storyRuntimeSettings.StoryAcceleration = StoryAcceleration.kTimesFive;
					break;
				case StoryAcceleration.kTimesFive:
					storyRuntimeSettings.StoryAcceleration = StoryAcceleration.kDebugBlitz;
					break;
				case StoryAcceleration.kDebugBlitz:
					storyRuntimeSettings.StoryAcceleration = StoryAcceleration.kTimesOne;
					break;
			}

			UpdateUI(storyRuntimeSettings.StoryAcceleration);
		}

		public override void OnStoryNodeEnter(IStoryNode node, IStoryNode lastNode, Action onCompleted = null)
		{
			// The controls are hidden before the base view handles a choice node, so the speed
			// cannot be changed while the player is choosing.
			if (node is ChoiceNode)
			{
				HideUI();
			}

			base.OnStoryNodeEnter(node, lastNode, onCompleted);
		}

		public override void OnStoryNodeExit(IStoryNode node, IStoryNode nextNode, Action onCompleted = null)
		{
			base.OnStoryNodeExit(node, nextNode, onCompleted);

			// After a choice node the controls come back from the stored setting, which may have
			// changed in the meantime.
			if (node is ChoiceNode)
			{
				UpdateUI(StoryRuntimeSettings.Instance.StoryAcceleration);
			}
		}
	}
}
