/*
 * Shows a text node's localized text, either all at once or revealed by a typewriter effect, and
 * then waits for a background tap before reporting the node as completed. On enter, the text is
 * set and hidden at progress zero, and the completion callback is stored. The base view's
 * completion callback then starts the reveal and subscribes to background clicks. Depending on the
 * runtime story acceleration, it either starts a delayed tap prompt or a timed auto-continue.
 * Continue is the single point that finishes the reveal and fires the stored callback once.
 * Acceleration changes while the node is shown swap between the two waiting coroutines, and exit
 * tears all of them down.
 */
using elbeRo.AssetVerifier.Attributes;
using elbeRo.Audio;
using elbeRo.General;
using elbeRo.UI.UGUI.Effects;
using StoryTime.Characters;
using StoryTime.StoryStateMachine.Choices;
using StoryTime.StoryStateMachine.Nodes;
using System;
using System.Collections;
using UnityEngine;

namespace StoryTime.StoryStateMachine.View
{
    [AddComponentMenu("StoryTime/Views/Story Views: Text View")]
    public class TextView : AbstractTextView
    {
        private bool IsTypewriterRunning { get { return Typewriter.IsPlaying; } }

        [SerializeField, VerifyNotNull] private AudioObject tapSfx;

        [SerializeField]
        private bool typeWriter = true;

        [SerializeField] private GameObject tapPromptImage;
        [SerializeField] private ControlMenu controlMenu;

        [SerializeField] private RectTransform layoutGroup;

        /// <summary>
        /// Handle for the auto-continue coroutine, so it can be stopped before a new one starts,
        /// when acceleration is switched off, or on exit.
        /// </summary>
        private UnityEngine.Coroutine FastForwardCoroutine { get; set; }
        private UnityEngine.Coroutine WaitAndPromptForTapCoroutine { get; set; }

        private elbeRo.General.Coroutine typeWriterEffectCoroutine;
        /// <summary>
        /// Completion callback from the caller of OnStoryNodeEnter; only Continue invokes it, and
        /// it then clears it so it fires at most once per node.
        /// </summary>
        private Action onCompletedUpdate;

        /// <summary>
        /// Anchored position of the layout group before any character offset was applied, captured
        /// once so that offsets replace each other instead of adding up.
        /// </summary>
        private Vector2? layoutGroupBasePosition;

        private TypewriterText typewriter;
        /// <summary>
        /// Lazily resolves the typewriter component, looking first on this GameObject and otherwise
        /// adding one to the text GameObject, and caches the result.
        /// </summary>
        private TypewriterText Typewriter
        {
            get
            {
                if (!typewriter)
                {
                    typewriter = GetComponent<TypewriterText>();

                    if (!typewriter)
                    {
                        typewriter = TextGameObject.AddComponent<TypewriterText>();
                    }
                }

                return typewriter;
            }
        }

        private void OnDisable()
        {
            // Kills the reveal coroutine and stops the typewriter so a disabled view leaves no
            // effect running.
            StopTypeWriterEffect();
        }

        public override void OnStoryNodeEnter(IStoryNode node, IStoryNode lastNode, Action onCompleted = null)
        {
            onCompletedUpdate = onCompleted;
            // Removes any earlier click subscription so the handler is not attached twice; it is
            // re-added only once the base enter completes.
            DeactivateTapGesture();
            // Sets the text with typewriter progress zero, so nothing is visible before the reveal
            // starts in the callback below.
            PrepareTextForTypeWriter(node as ITextNode);
            
            // Subscribed for the node's lifetime and removed again in OnStoryNodeExit.
            GarneNia.StorySystem.StoryRuntimeSettings.Instance.StoryAccelerationChanged += Instance_StoryAccelerationChanged;
            base.OnStoryNodeEnter(node, lastNode, () =>
            {
                UpdateText();
                var characterNode = node as CharacterNode;
                if (characterNode != null)
                {
                    UpdateTextbox(characterNode);
                }

                ActivateTapGesture();

                // With no acceleration the view waits for a tap and shows a prompt; with
                // acceleration it auto-continues after a delay. Choice nodes get neither, so the
                // choice UI decides when to move on.
                if (GarneNia.StorySystem.StoryRuntimeSettings.Instance.StoryAcceleration == GarneNia.StorySystem.StoryAcceleration.kNone)
                {
                    if (!(RuntimeView.CurrentStoryState is IChoiceNode))
                        SetUpWaitAndPromptForTapCoroutine();
                }
                else
                {
                    if (!(node is IChoiceNode))
                        SetUpFastForwardCoroutine();
                }
            });

            // special case for debug mode, fast-forward automatically
            if (GarneNia.StorySystem.StoryRuntimeSettings.Instance.StoryAcceleration == GarneNia.StorySystem.StoryAcceleration.kDebugBlitz)
            {
                // Completes the node at once, finishing any running reveal, without waiting for a
                // tap or timer.
                Continue();
            }
        }

        /// <summary>
        /// Shifts the textbox by the speaking character's configured offset from the cached base
        /// position. For example, base (0,-200) with offset (30,0) gives (30,-200); a later
        /// character with offset (-30,0) gives (-30,-200), not (0,-200).
        /// </summary>
        private void UpdateTextbox(ICharacterNode node)
        {
            ICharacterRecord characterRecord = node.GetCharacterRecord();

            if (layoutGroup == null || characterRecord == null)
            {
                return;
            }
            
            if (characterRecord.Settings != null && characterRecord.Settings.UiPreferences != null)
            {
                if (!layoutGroupBasePosition.HasValue)
                    layoutGroupBasePosition = layoutGroup.anchoredPosition;
                layoutGroup.anchoredPosition = layoutGroupBasePosition.Value + characterRecord.Settings.UiPreferences.textboxOffset;
            }
        }

        /// <summary>
        /// Reacts to acceleration changes while a node is shown by cancelling whichever wait is
        /// running and starting the other kind, except on choice nodes.
        /// </summary>
        private void Instance_StoryAccelerationChanged(GarneNia.StorySystem.StoryAcceleration newValue)
        {
            if (newValue == GarneNia.StorySystem.StoryAcceleration.kNone)
            {
                // we may already be accelerating, so stop accelerating
                if (FastForwardCoroutine != null)
                    StopCoroutine(FastForwardCoroutine);

                // start waiting for next node
                if (!(RuntimeView.CurrentStoryState is IChoiceNode))
                    SetUpWaitAndPromptForTapCoroutine();
            }
            else
            {
                // make sure to hide the tap prompt
                if (tapPromptImage != null)
                    tapPromptImage.SetActive(false);

                // Menu and prompt are hidden because under acceleration nobody is expected to tap.
                if (controlMenu != null)
                    controlMenu.CloseMenu();

                // hurry up and wait is no more
                if (WaitAndPromptForTapCoroutine != null)
                    StopCoroutine(WaitAndPromptForTapCoroutine);

                // set up a new progressive acceleration
                if (!(RuntimeView.CurrentStoryState is IChoiceNode))
                    SetUpFastForwardCoroutine();
            }
        }

        public override void OnStoryNodeExit(IStoryNode node, IStoryNode nextNode, Action onCompleted = null)
        {
            DeactivateTapGesture();
            // Matches the subscription made in OnStoryNodeEnter, so a view that is no longer shown
            // ignores acceleration changes.
            GarneNia.StorySystem.StoryRuntimeSettings.Instance.StoryAccelerationChanged -= Instance_StoryAccelerationChanged;

            // Stops both waiting coroutines so neither can call Continue or show the prompt after
            // the node has left.
            if (FastForwardCoroutine != null)
                StopCoroutine(FastForwardCoroutine);

            if (tapPromptImage != null)
                tapPromptImage.SetActive(false);

            if (controlMenu != null)
                controlMenu.CloseMenu();

            if (WaitAndPromptForTapCoroutine != null)
                StopCoroutine(WaitAndPromptForTapCoroutine);

            base.OnStoryNodeExit(node, nextNode, onCompleted);
        }

        /// <summary>
        /// Determine if the view is valid for the given node by checking if the node has a non-null non-empty string.
        /// </summary>
        /// <param name = "node">The node to test.</param>
        public override bool IsValidForNode(IStoryNode node)
        {
            var textNode = node as ITextNode;
            return textNode != null && !string.IsNullOrEmpty(textNode.GetLocalizedText());
        }

        private void UpdateText(Action onCompleted = null)
        {
            if (typeWriter)
            {
                UpdateTextUsingTypeWriter();
            }
            else
            {
                UpdateTextImmediately();
            }
        }

        /// <summary>
        /// Writes the full localized text with no reveal; empty text leaves the current text
        /// unchanged.
        /// </summary>
        private void UpdateTextImmediately()
        {
            var textNode = Node as ITextNode;
            string localizedText = textNode.GetLocalizedText();
            if (!string.IsNullOrEmpty(localizedText))
            {
                SetText(localizedText);
            }
        }

        /// <summary>
        /// Sets the full text and starts the reveal coroutine; empty text clears the text field
        /// instead.
        /// </summary>
        private void UpdateTextUsingTypeWriter()
        {
            var textNode = Node as ITextNode;
            string localizedText = textNode.GetLocalizedText();
            if (!string.IsNullOrEmpty(localizedText))
            {
                SetText(localizedText);
                typeWriterEffectCoroutine = elbeRo.General.Coroutine.Create(TypeWriter());
            }
            else
                ClearText();
        }

        private void PrepareTextForTypeWriter(ITextNode textNode)
        {
            SetText(textNode.GetLocalizedText());
            if (typeWriter)
                Typewriter.SetProgress(0);
        }

        /// <summary>
        /// Plays the typewriter and polls each frame until it stops, then clears its own handle so
        /// StopTypeWriterEffect does not kill a finished coroutine.
        /// </summary>
        private IEnumerator TypeWriter()
        {
            Typewriter.Play();

            while (Typewriter.IsPlaying)
            {
                yield return null;
            }

            typeWriterEffectCoroutine = null;
        }

        private void StopTypeWriterEffect()
        {
            if (typeWriterEffectCoroutine)
            {
                typeWriterEffectCoroutine.KillCoroutine();
                typeWriterEffectCoroutine = null;
            }

            Typewriter.Stop();
        }

        /// <summary>
        /// Waits the text length divided by StoryAccelerationValue in seconds after the reveal
        /// ends. For example, 120 characters at a value of 40 gives a 3-second pause before
        /// Continue. The current story state must be a text node.
        /// </summary>
        private void SetUpFastForwardCoroutine()
        {
            if (FastForwardCoroutine != null)
                StopCoroutine(FastForwardCoroutine);
            var storyNode = RuntimeView.CurrentStoryState as ITextNode;
            var stringToRead = storyNode.GetLocalizedText();
            FastForwardCoroutine = StartCoroutine(FastForward(stringToRead.Length / GarneNia.StorySystem.StoryRuntimeSettings.Instance.StoryAccelerationValue));
        }

        private void SetUpWaitAndPromptForTapCoroutine()
        {
            if (WaitAndPromptForTapCoroutine != null)
                StopCoroutine(WaitAndPromptForTapCoroutine);
            WaitAndPromptForTapCoroutine = StartCoroutine(WaitAndPromptForTap());
        }

        /// <summary>
        /// Polling IsTypewriterRunning first makes the delay start only once the whole text is
        /// visible.
        /// </summary>
        private IEnumerator FastForward(float waitTime)
        {
            while (IsTypewriterRunning)
            {
                yield return null;
            }

            yield return new WaitForSeconds(waitTime);

            Continue();
        }

        private IEnumerator WaitAndPromptForTap()
        {
            while (IsTypewriterRunning)
            {
                yield return null;
            }

            // After the reveal and the configured delay, the prompt and menu are enabled only if
            // acceleration is still off at that moment.
            yield return new WaitForSeconds(GarneNia.StorySystem.StoryRuntimeSettings.Instance.TimeUntilPrompt);

            bool active = GarneNia.StorySystem.StoryRuntimeSettings.Instance.StoryAcceleration == GarneNia.StorySystem.StoryAcceleration.kNone;
            if (tapPromptImage != null)
                tapPromptImage.SetActive(active);

            if (controlMenu != null)
                controlMenu.UpdateMenu(active);
        }

        private void HandleParentBackgroundClickEvent(IStoryRuntimeView parentView)
        {
            Continue();
        }

        /// <summary>
        /// Plays the tap sound, finishes a running reveal by showing the full text, then fires the
        /// stored completion. A single tap during the reveal therefore both shows the full text and
        /// completes the node.
        /// </summary>
        private void Continue()
        {
            AudioManager.Play(tapSfx);

            if (IsTypewriterRunning)
            {
                StopTypeWriterEffect();
                UpdateTextImmediately();
            }

            if (onCompletedUpdate != null)
            {
                onCompletedUpdate();
                onCompletedUpdate = null;
            }
        }

        private void ActivateTapGesture()
        {
            RuntimeView.OnBackgroundClicked += HandleParentBackgroundClickEvent;
        }

        private void DeactivateTapGesture()
        {
            RuntimeView.OnBackgroundClicked -= HandleParentBackgroundClickEvent;
        }
    }
}
