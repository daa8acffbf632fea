/*
 * Keeps running stories in a list used like a stack, each in its own child GameObject with a
 * StoryRuntimeBehaviour, and the last entry is CurrentStory. Starting a story stops the current
 * one, builds a runtime through RuntimeFactory and disables the first entry. Stopping one removes
 * it, raises OnStoryStopped, disposes and destroys it, then re-enables the new first entry.
 * Stories are found by controller Id or by runtime reference.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;
using elbeRo.Singleton;
using elbeRo.StateMachine;

namespace StoryTime.StoryStateMachine
{
    [AddComponentMenu("")]
    public sealed class StoryRuntimeManager : AutoCreatedMonoBehaviourSingleton<StoryRuntimeManager>
    {
        public static event Action<IStoryRuntime> OnStoryStarted;
        public static event Action<IStoryRuntime> OnStoryStopped;

        private List<StoryRuntimeBehaviour> storyRuntimes = new List<StoryRuntimeBehaviour>();

        public static IStoryRuntime CurrentStory
        {
            get
            {
                StoryRuntimeBehaviour behaviour = Instance.storyRuntimes.LastOrDefault();
                return behaviour != null ? behaviour.Runtime : null;
            }
        }

        /// <summary>
        /// This must be set before StartStory creates a runtime, since it is called without a null
        /// check.
        /// </summary>
        public static IStoryRuntimeFactory RuntimeFactory { get; set; }

        private static bool TryGetStoryRuntimeBehaviour(IStoryController storyController, out StoryRuntimeBehaviour storyRuntime)
        {
            storyRuntime = null;
            // Returns the first behaviour whose runtime's controller Id matches.
            for(int i = 0; i < Instance.storyRuntimes.Count; i++)
            {
                StoryRuntimeBehaviour item = Instance.storyRuntimes[i];
                if (item.Runtime.StoryController.Id == storyController.Id)
                {
                    storyRuntime = item;
                    return true;
                }
            }
            return false;
        }

        private static bool TryGetStoryRuntimeBehaviour(IStoryRuntime storyRuntime, out StoryRuntimeBehaviour behaviour)
        {
            behaviour = null;
            for (int i = 0; i < Instance.storyRuntimes.Count; i++)
            {
                StoryRuntimeBehaviour item = Instance.storyRuntimes[i];
                // Matches by reference, not by controller Id.
                if (item.Runtime == storyRuntime)
                {
                    behaviour = item;
                    return true;
                }
            }
            return false;
        }

        public static bool TryGetStoryRuntime(IStoryController storyController, out IStoryRuntime storyRuntime)
        {
            storyRuntime = null;
            StoryRuntimeBehaviour behaviour = null;
            if (TryGetStoryRuntimeBehaviour(storyController, out behaviour) && behaviour != null) {
                storyRuntime = behaviour.Runtime;
                // A found behaviour with no runtime still counts as not found.
                return storyRuntime != null;
            }
            return false;
        }

        public static IStoryRuntime StartStory(IStoryRecord storyRecord)
        {
            // The current story is stopped before the lookup below, so an existing runtime can
            // only be reused if it is still in the list after that stop.
            if (CurrentStory != null)
            {
                StopStory(CurrentStory);
            }
            IStoryRuntime storyRuntime = null;
            if (storyRecord != null)
            {
                IStoryController story = storyRecord.StoryController;
                if (!TryGetStoryRuntime(storyRecord.StoryController, out storyRuntime))
                {
                    GameObject storyRuntimeObject = new GameObject(story.Name);
                    storyRuntimeObject.transform.parent = Instance.cachedTransform;
                    StoryRuntimeBehaviour behaviour = storyRuntimeObject.AddComponent<StoryRuntimeBehaviour>();
                    // This is captured before the add, so it is the earlier first entry, not the
                    // new story. It is disabled only after the new story has started and been
                    // announced.
                    StoryRuntimeBehaviour previousStory = Instance.storyRuntimes.FirstOrDefault();
                    // The behaviour joins the list before its runtime exists, so its Runtime stays
                    // null until StartStory below sets it.
                    Instance.storyRuntimes.Add(behaviour);
                    storyRuntime = RuntimeFactory.CreateStoryRuntime(storyRecord);
                    behaviour.StartStory(storyRuntime);
                    if (OnStoryStarted != null)
                    {
                        OnStoryStarted(behaviour.Runtime);
                    }

                    if (previousStory)
                    {
                        previousStory.enabled = false;
                    }
                }
            }
            else
            {
                UnityEngine.Debug.LogError("The specified story is null.", Instance);
            }
            return storyRuntime;
        }

        /// <summary>
        /// Destroys from the end so removal order matches the stack; each runtime is cleaned up
        /// before its object is destroyed.
        /// </summary>
        public static void StopAllStorys()
        {
            // Unlike StopStory, this raises no OnStoryStopped and re-enables nothing.
            int index = Instance.storyRuntimes.Count;
            while (--index >= 0)
            {
                StoryRuntimeBehaviour story = Instance.storyRuntimes[index];
                story.Cleanup();
                Destroy(story.cachedGameObject);
            }
            Instance.storyRuntimes.Clear();
        }

        public static bool StopStory(IStoryRecord storyRecord)
        {
            StoryRuntimeBehaviour storyRuntime = null;
            if (storyRecord != null)
            {
                IStoryController controller = storyRecord.StoryController;
                // The runtime is looked up by the record's controller Id; a record with no running
                // story logs an error and returns false.
                if (TryGetStoryRuntimeBehaviour(controller, out storyRuntime))
                {
                    StopStory(storyRuntime);
                    return true;
                }
                UnityEngine.Debug.LogError("The specified story asset has no runtime behaviour.", Instance);
            }
            else
            {
                UnityEngine.Debug.LogError("The specified story asset is null.", Instance);
            }
            return false;
        }

        private static void StopStory(StoryRuntimeBehaviour storyRuntime)
        {
            // The behaviour is disabled and removed first, so its Update stops before listeners
            // hear of it, while the runtime is still alive when OnStoryStopped runs.
            storyRuntime.enabled = false;
            Instance.storyRuntimes.Remove(storyRuntime);
            if (OnStoryStopped != null)
            {
                OnStoryStopped(storyRuntime.Runtime);
            }
            // Unity's bool conversion is false for a destroyed component, so a behaviour that is
            // already destroyed is only removed and announced.
            if (storyRuntime)
            {
                storyRuntime.Cleanup();
                Destroy(storyRuntime.cachedGameObject);
            }

            // The new first entry is re-enabled, not the last one.
            StoryRuntimeBehaviour previousStory = Instance.storyRuntimes.FirstOrDefault();
            if (previousStory)
            {
                previousStory.enabled = true;
            }
        }

        public static bool StopStory(IStoryRuntime storyRuntime)
        {
            StoryRuntimeBehaviour behaviour = null;
            if(TryGetStoryRuntimeBehaviour(storyRuntime, out behaviour))
            {
                StopStory(behaviour);
                return true;
            }
            UnityEngine.Debug.LogError("The specified story runtime has no behaviour.", Instance);
            return false;
        }
    }

}
