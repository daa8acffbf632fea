/*
 * Holds tunable story playback settings as a ScriptableObject singleton: auto-advance speed,
 * whether auto-play stops at choices and which choice it picks, and the timings for text reveal
 * and prompts. Instance loads the asset from Resources and falls back to an in-memory instance
 * carrying the field defaults. Listeners learn of speed changes through StoryAccelerationChanged,
 * while the other settings change silently.
 */
using System;
using UnityEngine;

namespace GarneNia.StorySystem
{
    public class StoryRuntimeSettings : ScriptableObject
    {
        public const StoryAcceleration                          DefaultStoryAcceleration            = StoryAcceleration.kNone;
        public const float                                      DefaultAccelerationConstant         = 15.0f;
        public const bool                                       DefaultStopAtChoices                = true;
        public const uint                                       DefaultDefaultChoiceIndex           = 0;
        public const float                                      DefaultSecondsPerLetter             = 0.0035f;
        public const float                                      DefaultTimeUntilPrompt              = 3.0f;
        public const float                                      DefaultPressTimeForAcceleration     = 2.0f;

        private static StoryRuntimeSettings                     instance                            = null;

        public event Action<StoryAcceleration>                  StoryAccelerationChanged;

        [SerializeField, Tooltip("The speed with which the story will automatically play.  Set to `None` to enforce a tap for every dialog box.")]
        private StoryAcceleration                               storyAcceleration;
        [SerializeField, Tooltip("A constant value we apply to calculate the time we wait before automatically progressing.  T = TextLength / (StoryAcceleration * AccelerationConstant)")]
        private float                                           accelerationConstant                = DefaultAccelerationConstant;

        [SerializeField, Tooltip("If set to true, the automatic story acceleration will still stop at choices.")]   
        private bool                                            stopAtChoices                       = DefaultStopAtChoices;
        [SerializeField, Tooltip("The zero based index of the choice we will pick if using story acceleration.")]   
        private uint                                            defaultChoiceIndex                  = DefaultDefaultChoiceIndex;

        [SerializeField, Tooltip("The number of seconds we must wait before a letter is displayed in the text effect.")] 
        private float                                           secondsPerLetter                    = DefaultSecondsPerLetter;
        [SerializeField, Tooltip("The number of seconds we must wait before displaying a tap prompt to the user.")] 
        private float                                           timeUntilPrompt                     = DefaultTimeUntilPrompt;
        [SerializeField, Tooltip("The number of seconds we must wait before displaying the controls for story acceleration.")] 
        private float                                           pressTimeForAcceleration            = DefaultPressTimeForAcceleration;

        /// <summary>
        /// If the asset is missing, a fresh instance marked HideAndDontSave is created, so it is
        /// neither shown in the hierarchy nor saved, and later calls reuse it.
        /// </summary>
        public static StoryRuntimeSettings                      Instance                            { get { if(instance == null) { instance = Resources.Load<StoryRuntimeSettings>("StoryRuntimeSettings"); if(instance == null) { instance = ScriptableObject.CreateInstance<StoryRuntimeSettings>(); instance.hideFlags = HideFlags.HideAndDontSave; } } return instance; } }

        /// <summary>
        /// Setting the same value raises nothing; only real changes notify listeners.
        /// </summary>
        public StoryAcceleration                                StoryAcceleration                   { get { return storyAcceleration; } set { if(value != storyAcceleration) { storyAcceleration = value; if(StoryAccelerationChanged != null) { StoryAccelerationChanged(value); } } } }
        public float                                            AccelerationConstant                { get { return accelerationConstant; } set { accelerationConstant = value; } }
        /// <summary>
        /// The enum value times the constant. An enum value of 2 with the default constant of 15
        /// gives 30, and with the tooltip's T = TextLength / value a 60-letter line then waits 2
        /// seconds.
        /// </summary>
        public float                                            StoryAccelerationValue              { get { return ((int)storyAcceleration) * accelerationConstant; } }

        public bool                                             StopAtChoices                       { get { return stopAtChoices; } set { stopAtChoices = value; } }
        public uint                                             DefaultChoiceIndex                  { get { return defaultChoiceIndex; } set { defaultChoiceIndex = value; } }

        public float                                            SecondsPerLetter                    { get { return secondsPerLetter; } set { secondsPerLetter = value; } }
        public float                                            TimeUntilPrompt                     { get { return timeUntilPrompt; } set { timeUntilPrompt = value; } }
        public float                                            PressTimeForAcceleration            { get { return pressTimeForAcceleration; } set { pressTimeForAcceleration = value; } }


        /// <summary>
        /// Writes the fields directly, so StoryAccelerationChanged is not raised even when the
        /// speed changes.
        /// </summary>
        public void                                             ResetToDefaultValues()
        {
            storyAcceleration                   = DefaultStoryAcceleration;
            accelerationConstant                = DefaultAccelerationConstant;

            stopAtChoices                       = DefaultStopAtChoices;
            defaultChoiceIndex                  = DefaultDefaultChoiceIndex;

            secondsPerLetter                    = DefaultSecondsPerLetter;
            timeUntilPrompt                     = DefaultTimeUntilPrompt;
            pressTimeForAcceleration            = DefaultPressTimeForAcceleration;
        }
    }
}
