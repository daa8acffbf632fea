/*
 * Holds one story runtime and drives it from Unity's per-frame Update. Unity skips Update on a
 * disabled component, so disabling this pauses the story. Cleanup disposes the runtime unless the
 * application is shutting down.
 */
using elbeRo.General;
using UnityEngine;

namespace StoryTime.StoryStateMachine
{
    [AddComponentMenu("")]
    public sealed class StoryRuntimeBehaviour : CachedMonoBehaviour
    {
        private IStoryRuntime runtime;

        public IStoryRuntime Runtime { get { return runtime; } }

        public void StartStory(IStoryRuntime storyRuntime)
        {
            runtime = storyRuntime;
            runtime.Start();
        }

        public void Cleanup()
        {
            if (!IsApplicationShuttingDown && runtime != null)
            {
                runtime.Dispose();
            }
        }

        private void Update()
        {
            if (runtime != null)
            {
                runtime.Update();
            }
        }
    }
}
