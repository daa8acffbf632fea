/*
 * Groups the views that render story nodes and fans each story event out to them. On node enter or
 * exit, it picks out the views valid for that node and calls each one with a callback. It reports
 * completion through a counter shared by those callbacks that fires the caller's action once it
 * reaches zero, immediately if no view applies. Choice selection, node finished and hiding go to
 * all views regardless of validity. A tag string lets callers test whether this group carries a
 * given tag.
 */
using StoryTime.StoryStateMachine.Choices;
using StoryTime.StoryStateMachine.Nodes;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Serialization;
using elbeRo.AssetVerifier.Attributes;

namespace StoryTime.StoryStateMachine.View
{
    [Serializable]
    public class ViewController
    {
        public int NumViews
        {
            get { return views.Count; }
        }

        [SerializeField, VerifyContiguous] private List<AbstractStoryNodeView> views;
        /// <summary>
        /// FormerlySerializedAs lets data serialized under the field name "tag" still load into
        /// tags.
        /// </summary>
        [SerializeField, FormerlySerializedAs("tag")] private string tags;

        /// <summary>
        /// Scratch list shared by enter and exit; each call clears and refills it with the views
        /// valid for that node.
        /// </summary>
        private List<IStoryRuntimeNodeView> cachedViews = new List<IStoryRuntimeNodeView>();

        /// <summary>
        /// Splits tags on commas, semicolons and spaces and compares each piece exactly and
        /// case-sensitively. For example, "intro, boss" matches "boss" but not "Boss". The empty
        /// piece between ", " only matches an empty tag.
        /// </summary>
        public bool ContainsTag(string tag)
        {
            string[] tagsArray = tags.Split(',', ';', ' ');
            for (int index = 0; index < tagsArray.Length; index++)
            {
                string tagFromArray = tagsArray[index];
                if (tagFromArray.Equals(tag))
                {
                    return true;
                }
            }
            return false;
        }

        public IStoryRuntimeNodeView GetViewAt(int index)
        {
            return views[index];
        }

        public void OnStoryNodeEnter(IStoryNode storyNode, IStoryNode lastNode, Action onCompleted)
        {
            // Only views that accept this node take part in the enter and count toward completion.
            GetValidView(storyNode, cachedViews);

            int numViews = cachedViews.Count;
            // With no valid views the count is zero, so onCompleted fires here; otherwise this
            // does nothing and the callbacks below fire it.
            InvokeActionWhenCountIsZero(numViews, onCompleted);
            for (int i = 0; i < cachedViews.Count; i++)
            {
                IStoryRuntimeNodeView view = cachedViews[i];
                // Each view's callback decrements the shared counter. With two views it goes 2,
                // then 1, then 0, and onCompleted runs on the last one. Every view must call its
                // callback exactly once, because an extra call leaves the count at zero or below
                // and fires onCompleted again.
                view.OnStoryNodeEnter(storyNode, lastNode, () =>
                {
                    numViews--;
                    InvokeActionWhenCountIsZero(numViews, onCompleted);
                });
            }
        }

        public void OnStoryNodeExit(IStoryNode storyNode, IStoryNode nextNode, Action onCompleted)
        {
            // Same counting scheme as enter, applied to the views valid for the exiting node.
            GetValidView(storyNode, cachedViews);

            int numViews = cachedViews.Count;
            InvokeActionWhenCountIsZero(numViews, onCompleted);
            for (int i = 0; i < cachedViews.Count; i++)
            {
                IStoryRuntimeNodeView view = cachedViews[i];
                view.OnStoryNodeExit(storyNode, nextNode, () =>
                {
                    numViews--;
                    InvokeActionWhenCountIsZero(numViews, onCompleted);
                });
            }
        }

        private void GetValidView(IStoryNode storyNode, IList<IStoryRuntimeNodeView> list)
        {
            list.Clear();
            for (int index = 0; index < views.Count; index++)
            {
                AbstractStoryNodeView view = views[index];
                if (view.IsValidForNode(storyNode))
                    list.Add(view);
            }
        }

        /// <summary>
        /// Notifies every configured view, not only those valid for the current node.
        /// </summary>
        public void OnStoryChoiceSelected(IChoice choice)
        {
            for (int i = 0; i < views.Count; i++)
            {
                AbstractStoryNodeView storyRuntimeView = views[i];
                storyRuntimeView.OnStoryChoiceSelected(choice);
            }
        }

        public void OnStoryNodeFinished(IStoryNode storyNode)
        {
            for (int i = 0; i < views.Count; i++)
            {
                AbstractStoryNodeView storyRuntimeView = views[i];
                storyRuntimeView.OnStoryNodeFinished(storyNode);
            }
        }

        private void InvokeActionWhenCountIsZero(int number, Action action)
        {
            if (number <= 0 && action != null)
                action();
        }

        /// <summary>
        /// Views whose HideOnExit is false stay as they are.
        /// </summary>
        public void HideAllViewsImmediately()
        {
            for (int index = 0; index < views.Count; index++)
            {
                AbstractStoryNodeView view = views[index];
                if (view.HideOnExit)
                    view.HideImmediately();
            }
        }
    }
}
