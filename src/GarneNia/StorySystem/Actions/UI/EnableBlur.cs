/*
 * An obsolete story action kept out of the component menu; entering its state runs only the base
 * entry behaviour, and blurring is handled by the view named in the Obsolete message.
 */
using System;
using elbeRo.Attributes;
using StoryTime.StoryStateMachine.Actions;
using UnityEngine;

namespace GarneNia.StorySystem.Actions.UI
{
    [AddComponentMenu("")]
    [Obsolete("The background is blurred using a BlurEffectView. Please use this one")]
    public class EnableBlur : AbstractAction
    {
        [SerializeField]
        private bool enable = true;

        public override void OnStateEnter()
        {
            base.OnStateEnter();
        }
    }
}
