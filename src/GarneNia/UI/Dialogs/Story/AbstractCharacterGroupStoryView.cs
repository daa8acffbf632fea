/*
 * Story view base that keeps a character group list in step with a story runtime's character
 * events. Show fills the list from the runtime and then subscribes to the runtime's added, removed
 * and updated events; Hide and HideImmediately unsubscribe before hiding. Characters whose view
 * record has Overflow set go into the list, and when a character is removed or becomes overflow,
 * every node view in the view controllers that shows that character is hidden.
 */
using GarneNia.Character;
using GarneNia.StorySystem;
using elbeRo.AssetVerifier.Attributes;
using elbeRo.General;
using elbeRo.Singleton;
using StoryTime.StoryStateMachine;
using StoryTime.StoryStateMachine.Nodes;
using StoryTime.StoryStateMachine.View;
using System;
using UnityEngine;

namespace GarneNia.UI.Dialogs.Story
{
    /// <summary>
    /// A view that describes how a story is presented to the player.
    /// <para>
    /// A view can contain any number of viewControllers, which are groups of views that are shown in an exclusive manor.
    /// </para>
    /// <para>
    /// To control how a view is introduced or removed, <see cref="AbstractTransition"/> behaviours can be attached to GOs.
    /// </para>
    /// </summary>
    [AddComponentMenu("Raltarix/AbstractCharacterGroupStoryView")]
    public abstract class AbstractCharacterGroupStoryView<T> : AbstractStoryView<T> where T : MonoBehaviour, elbeRo.Singleton.ISingleton, elbeRo.UI.Window.IModalDialog
    {
        #region Variables

        #region Serialized

        /// <summary>
        /// Holds the overflow characters; it is refilled from the runtime on each Show.
        /// </summary>
        [SerializeField]
        [VerifyNotNull]
        CharacterGroupList characterGroupList = null;

        #endregion

        #endregion
        #region Show/Hide

        public override void Show (StoryTime.StoryStateMachine.IStoryRuntime storyRuntime, Action onOpened = null)
        {
            base.Show(storyRuntime, onOpened);

            // The as-cast gives null when the runtime is not the GarneNia runtime type.
            characterGroupList.UpdateCharacters(storyRuntime as GarneNia.StorySystem.IStoryRuntime);

            // Subscribes only after base.Show and the list fill, and it relies on the inherited
            // runtime field.
            RegisterRuntimeEvents();
        }

        //----------------------------------------------------------------------

        public override bool Hide (Action onComplete = null)
        {
            // Unsubscribes before hiding, so character events stop reaching the view while it
            // closes.
            UnregisterRuntimeEvents();

            return base.Hide(onComplete);
        }

        //----------------------------------------------------------------------

        protected override void HideImmediately()
        {
            UnregisterRuntimeEvents();

            base.HideImmediately();
        }

        //----------------------------------------------------------------------

        void RegisterRuntimeEvents()
        {
            // Each Show adds the handlers again; the matching removal on Hide keeps a single
            // subscription per showing.
            runtime.OnCharacterAdded += HandleCharacterAddedEvent;
            runtime.OnCharacterRemoved += HandleCharacterRemovedEvent;
            runtime.OnCharacterUpdated += HandleCharacterUpdatedEvent;
        }

        //----------------------------------------------------------------------

        void UnregisterRuntimeEvents()
        {
            // The null check lets Hide and HideImmediately run when no runtime was ever set.
            if (runtime != null)
            {
                runtime.OnCharacterAdded -= HandleCharacterAddedEvent;
                runtime.OnCharacterRemoved -= HandleCharacterRemovedEvent;
                runtime.OnCharacterUpdated -= HandleCharacterUpdatedEvent;
            }
        }

        //----------------------------------------------------------------------

        void HandleCharacterAddedEvent (ICharacterViewRecord characterViewRecord)
        {
            // Additions without Overflow leave the list unchanged.
            if (characterViewRecord.Overflow == true)
            {
                characterGroupList.AddCharacter(characterViewRecord.Record);
            }
        }

        //----------------------------------------------------------------------

        void HandleCharacterRemovedEvent (ICharacterViewRecord characterViewRecord)
        {
            // The character's node views are hidden whether or not it overflowed; only overflow
            // characters are also taken out of the list.
            HideViewControllerForCharacter(characterViewRecord.Record);

            if (characterViewRecord.Overflow == true)
            {
                characterGroupList.RemoveCharacter(characterViewRecord.Record);
            }
        }

        //----------------------------------------------------------------------

        void HandleCharacterUpdatedEvent (ICharacterViewRecord characterViewRecord)
        {
            // An update moves the character: becoming overflow hides its node views and adds it to
            // the list, and otherwise it is removed from the list.
            if (characterViewRecord.Overflow == true)
            {
                HideViewControllerForCharacter(characterViewRecord.Record);

                characterGroupList.AddCharacter(characterViewRecord.Record);
            }
            else
            {
                characterGroupList.RemoveCharacter(characterViewRecord.Record);
            }
        }

        //----------------------------------------------------------------------

        void HideViewControllerForCharacter (ICharacterRecord characterRecord)
        {
            // Scans every view controller, so a character's node views are hidden wherever they
            // appear.
            for (int i = 0; i < viewControllers.Length; ++i)
            {
                ViewController viewController = viewControllers[i];

                HideViewControllerForCharacter(viewController, characterRecord);
            }
        }

        //----------------------------------------------------------------------

        void HideViewControllerForCharacter (ViewController viewController, ICharacterRecord characterRecord)
        {
            for (int i = 0; i < viewController.NumViews; ++i)
            {
                IStoryRuntimeNodeView nodeView = viewController.GetViewAt(i) as IStoryRuntimeNodeView;

                // Views whose node is not a character node are skipped, and records are matched by
                // reference equality.
                if (nodeView.Node is ICharacterNode)
                {
                    ICharacterNode characterNode = nodeView.Node as ICharacterNode;

                    if (characterNode.GetCharacterRecord() == characterRecord)
                    {
                        nodeView.Hide();
                    }
                }
            }
        }
    }

        #endregion
}
