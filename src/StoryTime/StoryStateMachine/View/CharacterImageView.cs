/*
 * Shows the full image of the current node's character and fires optional Animator triggers "In"
 * and "Out" alongside show and hide. On entry it swaps the image, hiding and reshowing when a
 * visible view changes character, and it calls the completion callback itself once that sequence
 * ends.
 */
using StoryTime.Characters;
using StoryTime.StoryStateMachine.View;
using StoryTime.StoryStateMachine.Nodes;
using System;
using UnityEngine;

namespace StoryTime.StoryStateMachine.View
{
    [AddComponentMenu("StoryTime/View/Story Views: Character Image View")]
    public class CharacterImageView : AbstractImageView
    {
        public ICharacterRecord CurrentCharacter { get; private set; }

        private Animator cachedCharacterAnimator;

        protected override void Awake()
        {
            base.Awake();
            cachedCharacterAnimator = GetComponent<Animator>();
        }

        public override void OnStoryNodeEnter(IStoryNode node, IStoryNode lastNode, Action onCompleted = null)
        {
            // The callback is withheld from the base show so it runs only after the branch below
            // finishes.
            base.OnStoryNodeEnter(node, lastNode, null);

            if (cachedCharacterAnimator)
            {
                cachedCharacterAnimator.SetTrigger("In");
            }

            ICharacterNode storyCharacteNode = node as ICharacterNode;
            ICharacterRecord characterRecord = storyCharacteNode.GetCharacterRecord();
            // A different character while visible hides, swaps and shows. A hidden view swaps and
            // shows. The same visible character only refreshes image and flip and completes at
            // once.
            if(CurrentCharacter != characterRecord && IsVisible)
            {
                Hide(()=>
                {
                    UpdateCharacterImage(characterRecord);
                    Show(onCompleted);
                });
            }
            else if(!IsVisible)
            {
                UpdateCharacterImage(characterRecord);
                Show(onCompleted);
            }
            else
            {
                UpdateCharacterImage(characterRecord);
                if(onCompleted != null)
                {
                    onCompleted();
                }
            }
        }

        public override void OnStoryNodeExit(IStoryNode node, IStoryNode nextNode, Action onCompleted = null)
        {
            if(cachedCharacterAnimator)
            {
                cachedCharacterAnimator.SetTrigger("Out");
            }
            base.OnStoryNodeExit(node, nextNode, onCompleted);
        }

        private void UpdateCharacterImage(ICharacterRecord characterRecord)
        {
            // CurrentCharacter is set even when Node is not a character node, in which case image
            // and flip stay unchanged.
            CurrentCharacter = characterRecord;
            ICharacterNode storyCharacteNode = Node as ICharacterNode;
            if (storyCharacteNode != null)
            {
                CharacterSettings characterSettings = characterRecord.Settings;
                SetImage(characterSettings.Image);
                SetFlipX(storyCharacteNode.Flip);
            }
        }

        public override void Show(Action onComplete = null)
        {
            // Show and Hide fire the triggers too, so entering a node can set "In" more than once.
            base.Show(onComplete);
            if (cachedCharacterAnimator)
            {
                cachedCharacterAnimator.SetTrigger("In");
            }
        }

        public override void Hide(Action onComplete = null)
        {
            if (cachedCharacterAnimator)
            {
                cachedCharacterAnimator.SetTrigger("Out");
            }
            base.Hide(onComplete);
        }
    }

}
