using elbeRo.Singleton;
using elbeRo.UI.Window;
using System;

namespace StoryTime.StoryStateMachine
{
    public static class StoryUtility
    {
        /// <summary>
        /// The new view opens only after the old one has closed. With no open view, or no story
        /// view of that name, the current view is kept and onCompleted runs at once.
        /// </summary>
        public static void SwitchView(IStoryRuntime storyRuntime, string storyViewName, Action onCompleted)
        {
            if (storyRuntime.View != null && MenuManager.Instance.GetModalDialog(storyViewName) is IStoryRuntimeView)
            {
                storyRuntime.CloseView(storyRuntime.View, () =>
                {
                    IStoryRuntimeView storyView = MenuManager.Instance.GetModalDialog(storyViewName) as IStoryRuntimeView;
                    storyRuntime.OpenView(storyView, onCompleted);
                });
            }
            else if (onCompleted != null)
            {
                onCompleted();
            }
        }
    }
}
