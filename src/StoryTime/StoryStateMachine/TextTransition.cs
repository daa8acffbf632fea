/*
 * A story transition that can fire only after its source story node reports IsFinished. It can
 * optionally also wait until exitTime seconds have passed since the state was entered.
 */
using elbeRo.Attributes;
using elbeRo.Extensions;
using elbeRo.StateMachine.Conditions;
using StoryTime.StoryStateMachine.Nodes;
using System;
using UnityEngine;

namespace StoryTime.StoryStateMachine
{
    public class TextTransition : StoryTransition
    {
        [SerializeField]
        private bool hasExitTime = false;

        [SerializeField, HideIf("hasExitTime", false)]
        private float exitTime;

        /// <summary>
        /// Seconds since OnStateEntered, summed from Time.deltaTime on each OnStateUpdated.
        /// </summary>
        private float time = 0.0f;

        public override Type[] ConditionTypes
        {
            get
            {
                // Each read returns a new array listing the condition types this transition
                // accepts.
                return new Type[]
                {
                    typeof(IStateMachineCondition),
                    typeof(IStoryCondition),
                };
            }
        }

        public bool HasExitTime { get { return hasExitTime; } }
        public float ExitTime { get { return exitTime; } }

        public override void OnStateEntered()
        {
            base.OnStateEntered();
            time = 0.0f;
        }

        public override void OnStateUpdated()
        {
            UpdateTime();
            base.OnStateUpdated();
        }

        public override bool Validate()
        {
            bool validate = false;

            IStoryNode storySource = source as IStoryNode;
            if (storySource.IsFinished)
            {
                // Time counts from entry, not from finishing. With exitTime 1.5, a node finishing
                // after 2 seconds passes as soon as it finishes, while one finishing at 0.5 waits
                // another second.
                if (hasExitTime)
                {
                    validate = time >= exitTime && base.Validate();
                }
                else
                {
                    validate = base.Validate();
                }
            }
            return validate;
        }

        private void UpdateTime()
        {
            time += UnityEngine.Time.deltaTime;
        }
    }
}
