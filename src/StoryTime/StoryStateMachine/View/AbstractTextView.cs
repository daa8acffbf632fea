/*
 * Base story node view that renders text in a UI Text. An empty or null string hides both the text
 * object and this view, and entering a node hides the view when that node's localized text is
 * empty.
 */
using elbeRo.AssetVerifier.Attributes;
using elbeRo.Extensions;
using StoryTime.StoryStateMachine.Nodes;
using UnityEngine;
using UnityEngine.UI;

namespace StoryTime.StoryStateMachine.View
{
    public abstract class AbstractTextView : AbstractStoryNodeView
    {
        [SerializeField, VerifyNotNull]
        private Text text;

        protected GameObject TextGameObject { get { return text.gameObject; } }

        protected override void Awake()
        {
            base.Awake();
            // Falls back to a Text on this same object when none was assigned.
            if(!text)
            {
                text = GetComponent<Text>();
            }
        }

        public virtual void SetText(string str)
        {
            text.gameObject.SetActiveAndNotifyChildren(!string.IsNullOrEmpty(str));
            gameObject.SetActiveAndNotifyChildren(!string.IsNullOrEmpty(str));
            text.text = str;
        }

        public void ClearText()
        {
            text.text = string.Empty;
            text.gameObject.SetActiveAndNotifyChildren(false);
            gameObject.SetActiveAndNotifyChildren(false);
        }

        public override bool IsValidForNode(IStoryNode node)
        {
            return node is ITextNode;
        }

        /// <summary>
        /// The base call activates and shows the view first. The text itself is not set here; only
        /// visibility follows the node's localized text.
        /// </summary>
        public override void OnStoryNodeEnter(IStoryNode node, IStoryNode lastNode, System.Action onCompleted = null)
        {
            base.OnStoryNodeEnter(node, lastNode, onCompleted);
            ITextNode storyNode = Node as ITextNode;
            string storyText = storyNode.GetLocalizedText();
            gameObject.SetActiveAndNotifyChildren(!string.IsNullOrEmpty(storyText));
        }
    }
}
