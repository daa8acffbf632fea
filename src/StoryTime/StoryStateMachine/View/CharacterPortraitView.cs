/*
 * Shows the current character's portrait image and swaps it when a node with a different character
 * is entered.
 */
using StoryTime.Characters;
using StoryTime.StoryStateMachine.View;
using StoryTime.StoryStateMachine.Nodes;
using System;
using UnityEngine;

namespace StoryTime.StoryStateMachine.View
{
    [AddComponentMenu("StoryTime/Views/Story Views: Character Portrait View")]
    public class CharacterPortraitView : AbstractImageView
    {
        public ICharacterRecord CurrentCharacter { get; private set; }

        public override void OnStoryNodeEnter(IStoryNode node, IStoryNode lastNode, Action onCompleted = null)
        {
            // The callback goes to the base show, so it does not wait for the swap below.
            base.OnStoryNodeEnter(node, lastNode, onCompleted);

            ICharacterNode storyCharacteNode = node as ICharacterNode;
            ICharacterRecord characterRecord = storyCharacteNode.GetCharacterRecord();
            if (CurrentCharacter != characterRecord && IsVisible)
            {
                // A visible view that switches characters hides, swaps portrait and flip, and
                // shows again with no callback. Otherwise the portrait is swapped in place.
                Hide(() =>
                {
                    UpdateCharacterImage(characterRecord);
                    Show();
                });
            }
            else
            {
                UpdateCharacterImage(characterRecord);
            }
        }

        private void UpdateCharacterImage(ICharacterRecord characterRecord)
        {
            // CurrentCharacter is set even when Node is not a character node, and then image and
            // flip stay as they were.
            CurrentCharacter = characterRecord;
            ICharacterNode storyCharacteNode = Node as ICharacterNode;
            if (storyCharacteNode != null)
            {
                CharacterSettings characterSettings = characterRecord.Settings;
                SetImage(characterSettings.PortraitImage);
                SetFlipX(storyCharacteNode.Flip);
            }
        }

        public override bool IsValidForNode(IStoryNode node)
        {
            return node is ICharacterNode;
        }
    }
}
