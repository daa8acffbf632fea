using System.Collections;
using GarneNia.Audio;
using StoryTime.StoryStateMachine;
using elbeRo.StateMachine.Actions.Audio;
using elbeRo.StateMachine.Parameters;
using UnityEngine;
using AudioSettings = GarneNia.Audio.AudioSettings;

namespace GarneNia.StorySystem.Actions.Audio {
    /// <summary>
    /// This action plays a piece of background music when it is run.
    /// </summary>
    [AddComponentMenu("Audio/Audio: Play Background Music")]
    public class PlayBackgroundMusic : AbstractAudioAction {
        /// <summary>
        /// A reference to the music track to use.
        /// </summary>
        [SerializeField]
        private AudioSettings music;
        
        /// <summary>
        /// When set to true, the new music track will cross fade with the original. Otherwise, the music tracks will not adjust their volume.
        /// </summary>
        [SerializeField]
        private bool crossFade = true;
        
        /// <summary>
        /// Sets the amount of time to wait before playing this piece of music.
        /// </summary>
        [SerializeField]
        private FloatParameter delay = 0.0f;
        
        /// <summary>
        /// An optional game object parameter that determines the target transform of the background music.
        /// </summary>
        [SerializeField]
        [Parameter(AllowedType = ParameterAttribute.Type.ParameterReference, Optional = ParameterAttribute.OptionalType.Optional)]
        private GameObjectParameter target = (GameObject)null;
        
        /// <summary>
        /// A reference to the queue instance in the story runtime,
        /// </summary>
        [SerializeField]
        [Parameter(AllowedType = ParameterAttribute.Type.ParameterReference, Optional = ParameterAttribute.OptionalType.Optional)]
        private ObjectParameter result = (Object)null;
        
        /// <summary>
        /// A reference to the music track to use.
        /// </summary>
        public AudioSettings Music {
            get { return music; }
            set { music = value; }
        }
        
        /// <summary>
        /// When set to true, the new music track will cross fade with the original. Otherwise, the music tracks will not adjust their volume.
        /// </summary>
        public bool CrossFade {
            get { return crossFade; }
            set { crossFade = value; }
        }
        
        /// <summary>
        /// Sets the amount of time to wait before playing this piece of music.
        /// </summary>
        public float Delay {
            get { return delay; }
            set { delay = value; }
        }
        
        /// <summary>
        /// An optional game object parameter that determines the target transform of the background music.
        /// </summary>
        public GameObjectParameter Target {
            get { return target; }
            set { target = value; }
        }
        
        /// <summary>
        /// A reference to the queue instance in the story runtime,
        /// </summary>
        public ObjectParameter Result {
            get { return result; }
            set { result = value; }
        }

        /// <summary>
        /// When the state enters.
        /// </summary>
        public override void OnStateEnter() {
            base.OnStateEnter();
            // Without a track nothing plays and Result keeps its old value.
            if (music) {
                if (Delay > 0f) {
                    StoryRuntimeManager.Instance.StartCoroutine(PlayAfterDelay());
                } else {
                    Play();
                }
            }
        }

        /// <summary>
        /// Waits Delay seconds, then plays the track.
        /// </summary>
        private IEnumerator PlayAfterDelay() {
            yield return new WaitForSeconds(Delay);
            Play();
        }

        private void Play() {
            // Assumes the controller is a StoryController whose runtime is a StoryRuntime; any
            // other type throws here.
            var rt = (Controller as StoryController).Runtime as StoryRuntime;
            if (crossFade) {
                // The returned handle is written to Result so later steps can reach the
                // playing track; an unset target plays with no transform.
                Result.Value = rt.CrossFadeMusic(music, target.Value ? target.Value.transform : null);
            } else {
                Result.Value = rt.PlayMusic(music, target.Value ? target.Value.transform : null);
            }
        }
    }
}
