/*
 * Base for story choice buttons. SetChoice stores the choice and calls the subclass's
 * UpdateDataInternal to redraw, OnLocalize redraws with the same choice, and OnReturnedToPool
 * clears the click listener and the choice before reuse. Transitions are looked up from children
 * once and then cached.
 */
using elbeRo.General;
using elbeRo.UI.Transition;
using elbeRo.UI.UGUI;
using StoryTime.StoryStateMachine.Choices;
using StoryTime.StoryStateMachine.View;
using UnityEngine;

namespace GarneNia.UI.Dialogs.Story
{
    public abstract class AbstractChoiceButton : CachedMonoBehaviour, IChoiceButton, ITransitionContainer
    {
        #region Properties

        public IChoice Choice { get; private set; }

        //----------------------------------------------------------------------

        public AbstractTransition[] Transitions
        {
            get
            {
                // The lookup runs only on first access, so transitions added to children later are
                // not picked up.
                if (cachedTransitions == null)
                {
                    cachedTransitions = GetComponentsInChildren<AbstractTransition>();
                }

                return cachedTransitions;
            }
        }
        public GameObject GameObject { get { return cachedGameObject; } }

        #endregion

        #region Public Methods

        public void SetChoice (IChoice choice)
        {
            Choice = choice;
            
            UpdateDataInternal();
        }

        #endregion

        #region Private Methods

        AbstractTransition[] cachedTransitions;

        //----------------------------------------------------------------------

        protected abstract void UpdateDataInternal ();

        //----------------------------------------------------------------------
        #region Custom Methods

        void OnLocalize()
        {
            UpdateDataInternal();
        }

        //----------------------------------------------------------------------

        void OnReturnedToPool()
        {
            // Assigning null drops every click handler, not just one, so the pooled button carries
            // none into its next use.
            UGUIEventListener.Get(cachedGameObject).onPointerClick = null;

            Choice = null;
        }

        #endregion

        #endregion
    }
}
