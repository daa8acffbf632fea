/*
 * Shows a choice node's valid choices as pooled copies of a button prefab under a layout group,
 * and reports a clicked choice to the node's runtime. Entering a node rebuilds the buttons: old
 * ones go back to the pool, then each choice gets a clone that is wired for clicks, cached and
 * tweened in with a delay that grows by index. The cached list is the shared state that clearing,
 * lookup and selection all walk. Buttons return to the pool on disable, on parent deactivation and
 * before each rebuild.
 */
namespace StoryTime.StoryStateMachine.View {
    using StoryTime.StoryStateMachine.Choices;
    using StoryTime.StoryStateMachine.Nodes;
    using elbeRo.AssetVerifier.Attributes;
    using elbeRo.Pooling;
    using elbeRo.UI.Transition;
    using elbeRo.UI.UGUI;
    using System;
    using System.Collections.Generic;
    using UnityEngine;
    using UnityEngine.UI;

    [AddComponentMenu("StoryTime/UI/Dialogs/Story/UI: Story Choice View")]
    public class ChoiceView : AbstractStoryNodeView {
        [Header("Choices")]
        [SerializeField]
        [VerifyNotNull]
        private GameObject choiceButton;
        [SerializeField]
        [VerifyNotNull]
        private LayoutGroup buttonLayoutGroup;
        [SerializeField]
        private float choiceTweenInterval = 0.2f;
        private List<IChoiceButton> cachedChoices = new List<IChoiceButton> ();

        protected override void OnEnable () {
            base.OnEnable ();
            // The template button stays inactive so only its clones appear; AddChoice activates
            // each clone after taking it from the pool.
            this.choiceButton.SetActive (false);
        }

        protected virtual void OnDisable () {
            this.ClearChoices ();
        }

        protected virtual void OnParentBeingDeactivated () {
            this.ClearChoices ();
        }

        public override void OnStoryNodeEnter (IStoryNode node, IStoryNode lastNode, Action onCompleted = null) {
            base.OnStoryNodeEnter (node, lastNode, onCompleted);
            IChoiceNode choiceNode = node as IChoiceNode;
            // The cast relies on the node being an IChoiceNode, the same test IsValidForNode
            // makes.
            this.SetChoices (choiceNode.GetValidChoices ());
        }

        private void SetChoices (List<IChoice> choices) {
            ClearChoices ();
            for(int i = 0; i < choices.Count; i++) {
                IChoice choice = choices[i];
                IChoiceButton choiceButton = AddChoice (choice);
                // With the default interval of 0.2, three choices tween in after delays of 0, 0.2
                // and 0.4.
                choiceButton.TweenIn (i * this.choiceTweenInterval, null);
            }
        }

        private IChoiceButton AddChoice (IChoice choice) {
            GameObject choicePrefab = GetChoicePrefab (choice);
            // Parenting to the layout group's transform lets the group position the buttons.
            GameObject clonedChoice = GameObjectPool.Instantiate (choicePrefab, this.buttonLayoutGroup.transform);
            clonedChoice.SetActive (true);
            IChoiceButton choiceButton = clonedChoice.GetComponent<IChoiceButton> ();
            choiceButton.SetChoice (choice);
            // Assigning the handler, rather than adding to it, replaces any handler left on a
            // reused pooled object.
            UGUIEventListener.Get (clonedChoice).onPointerClick = this.HandleChoiceClickEvent;
            UGUIEventListener.Get (clonedChoice).Interactable = true;
            // Every button must be cached here, or ClearChoices would never return it to the pool.
            this.cachedChoices.Add (choiceButton);
            return choiceButton;
        }

        /// <summary>
        /// Subclasses can return a different prefab for each choice; by default every choice uses
        /// the single template.
        /// </summary>
        protected virtual GameObject GetChoicePrefab (IChoice choice) {
            return this.choiceButton;
        }

        private void ClearChoices () {
            for(int i = 0; i < this.cachedChoices.Count; i++) {
                IChoiceButton choiceButton = this.cachedChoices[i];
                GameObjectPool.ReturnToPool (choiceButton.GameObject);
            }
            // The list is emptied only after every button has been returned, so it never holds a
            // pooled object.
            this.cachedChoices.Clear ();
        }

        private IChoiceButton GetChoiceButton (IChoice choice) {
            for(int i = 0; i < this.cachedChoices.Count; i++) {
                IChoiceButton choiceButton = this.cachedChoices[i];
                // Matches by reference, so the exact IChoice instance must be passed.
                if(choiceButton.Choice == choice) {
                    return choiceButton;
                }
            }
            return null;
        }

        protected virtual void SelectChoice (IChoice choice, Action<bool> completed) {
            for(int i = 0; i < this.cachedChoices.Count; i++) {
                IChoiceButton choiceButton = this.cachedChoices[i];
                if(choiceButton.Choice == choice) {
                    // Only the chosen button gets the interval as its delay; all others get zero.
                    choiceButton.SetDelay (this.choiceTweenInterval);
                } else {
                    choiceButton.SetDelay (0.0f);
                }
            }
            Node.Runtime.SelectChoice (choice);
            if(completed != null) {
                // This implementation always reports success, and it does so synchronously.
                completed (true);
            }
        }

        public override bool IsValidForNode (IStoryNode node) {
            return node is IChoiceNode;
        }

        private void HandleChoiceClickEvent (GameObject choice) {
            // Clearing the handler first keeps repeated clicks on this button from selecting it
            // again while the selection runs.
            UGUIEventListener.Get (choice).onPointerClick = null;
            IChoiceButton choiceButton = choice.GetComponent<IChoiceButton> ();
            this.SelectChoice (choiceButton.Choice, (bool success) => {
                if(!success) {
                    // The handler is restored only when selection reports failure.
                    UGUIEventListener.Get (choice).onPointerClick = this.HandleChoiceClickEvent;
                }
            });
        }
    }
}
