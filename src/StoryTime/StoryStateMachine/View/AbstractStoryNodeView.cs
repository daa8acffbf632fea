/*
 * Base for UI parts that react to story nodes. Initialize and Shutdown bind and unbind the owning
 * IStoryRuntimeView, entering shows the part, and exiting may hide it, while the other hooks are
 * empty for subclasses. Showing activates the GameObject and tweens in, and hiding only tweens
 * out.
 */
using elbeRo.General;
using elbeRo.UI.Transition;
using StoryTime.StoryStateMachine.Choices;
using StoryTime.StoryStateMachine.Nodes;
using System;
using UnityEngine;

namespace StoryTime.StoryStateMachine.View
{
    public abstract class AbstractStoryNodeView : CachedMonoBehaviour, IStoryRuntimeNodeView, ITransitionContainer
    {
        private AbstractTransition[] cachedTransitions;

        [SerializeField]
        protected bool hideOnExit = true;

        public AbstractTransition[] Transitions
        {
            get
            {
                // Children are searched again on every read, so ones added later are included and
                // the field is simply overwritten.
                cachedTransitions = GetComponentsInChildren<AbstractTransition>();
                return cachedTransitions;
            }
        }

        public IStoryNode Node { get; private set; }
        /// <summary>
        /// activeSelf reflects only this object's own flag, so a part under an inactive parent
        /// still counts as visible.
        /// </summary>
        public bool IsVisible { get { return gameObject.activeSelf; } }
        public IStoryRuntimeView RuntimeView { get; private set; }
        public bool HideOnExit { get { return hideOnExit; } }

        public virtual void Show(Action onComplete = null)
        {
            gameObject.SetActiveAndNotifyChildren(true);
            this.TweenIn(onComplete);
        }

        public virtual void Hide(Action onComplete = null)
        {
            // Unlike HideImmediately, this does not deactivate the GameObject here; onComplete
            // runs from the TweenOut callback.
            this.TweenOut(() =>
            {
                if (onComplete != null)
                {
                    onComplete();
                }
            });
        }

        public virtual void HideImmediately()
        {
            gameObject.SetActiveAndNotifyChildren(false);
        }

        public virtual void OnStoryNodeEnter(IStoryNode node, IStoryNode lastNode, Action onCompleted = null)
        {
            Node = node;
            Show(onCompleted);
        }

        public virtual void OnStoryNodeExit(IStoryNode node, IStoryNode nextNode, Action onCompleted = null)
        {
            // With hideOnExit off, the part stays shown and keeps Node, and onCompleted runs at
            // once.
            if(HideOnExit)
            {
                Node = null;
                Hide(onCompleted);
            }
            else if(onCompleted != null)
            {
                onCompleted();
            }
        }

        public virtual void OnStoryChoiceSelected(IChoice choice)
        {

        }

        public virtual void OnStoryNodeUpdate(IStoryNode node)
        {

        }

        public virtual void Initialize(IStoryRuntimeView runtimeView)
        {
            RuntimeView = runtimeView;
        }

        public virtual void Shutdown()
        {
            RuntimeView = null;
        }

        public virtual void OnStoryNodeFinished(IStoryNode node)
        {

        }

        public virtual bool IsValidForNode(IStoryNode node)
        {
            // Accepts any node by default; subclasses narrow this.
            return true;
        }

        protected virtual void OnReturnedToPool()
        {
            // Clears both bindings so a reused instance carries no node or view from its previous
            // use.
            RuntimeView = null;
            Node = null;
        }
    }
}
