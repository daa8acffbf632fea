using UnityEngine;
using System;
using StoryTime.StoryStateMachine.Nodes;
using elbeRo.Attributes;
using elbeRo.StateMachine;
using elbeRo.Singleton;
using GarneNia.UI.Dialogs;
using elbeRo.Graphs;

namespace GarneNia.StorySystem.Nodes
{
    /// <summary>
    /// Activate or hide the shutter mask.  Typically used at the beginning and end of a sequence of the story graph.
    /// </summary>
    [AddComponentMenu("Create/Shutter Node")]
    public class ShutterNode : StoryNode
    {
        [Flags]
        private enum Type
        {
            Show = 1 << 0,
            Hide = 1 << 1
        }

        [SerializeField, EnumFlagMask]
        Type type = (Type)(-1);

        /// <inheritdoc/>
        public override void OnEnter()
        {
            if ((type & Type.Show) != 0)
            {
                // The story runtime is paused until the shutter animation finishes. base.OnEnter
                // is deferred to the callback.
                Runtime.Pause();
                ShutterMask.Instance.Show(OnShutterActivated);
            }
            else
            {
                base.OnEnter();
            }
        }

        /// <inheritdoc/>
        public override void OnExit()
        {
            if ((type & Type.Hide) != 0)
            {
                // base.OnExit runs from the hide callback.
                Runtime.Pause();
                ShutterMask.Instance.Hide(OnShutterDeactivated);
            }
            else
            {
                base.OnExit();
            }
        }

        private void OnShutterActivated()
        {
            // Resumes before the base hook runs, so the base behaviour sees a running runtime.
            Runtime.Continue();
            base.OnEnter();
        }

        private void OnShutterDeactivated()
        {
            Runtime.Continue();
            base.OnExit();
        }
    }
}
