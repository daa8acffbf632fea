/*
 * Shows the current character's localized name as text.
 */
using StoryTime.Characters;
using StoryTime.StoryStateMachine.Nodes;
using System;
using UnityEngine;

namespace StoryTime.StoryStateMachine.View
{
    [AddComponentMenu("StoryTime/UI/Dialogs/Story/UI: Story Character Name View")]
    public class CharacterNameView : AbstractTextView
    {
        public override void OnStoryNodeEnter(IStoryNode node, IStoryNode lastNode, Action onCompleted = null)
        {
            ICharacterNode storyNode = node as ICharacterNode;
            ICharacterRecord characterRecord = storyNode.GetCharacterRecord();
            
            // The name is set before the base call, whose entry step can then hide the view if the
            // node's own text is empty.
            SetText(characterRecord.GetLocalizedName());
            base.OnStoryNodeEnter(node, lastNode, onCompleted);
        }

        public override bool IsValidForNode(IStoryNode node)
        {
            ICharacterNode characterNode = node as ICharacterNode;
            ITextNode textNode = node as ITextNode;
            // A character node that is not a text node is valid, but a character text node with
            // empty localized text is not.
            return characterNode != null && (textNode == null || !string.IsNullOrEmpty(textNode.GetLocalizedText()));
        }
    }
}
