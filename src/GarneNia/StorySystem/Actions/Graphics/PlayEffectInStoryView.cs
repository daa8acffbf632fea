using GarneNia.Rendering;
using elbeRo.EffectSystem;
using elbeRo.StateMachine.Parameters;
using StoryTime.StoryStateMachine;
using StoryTime.StoryStateMachine.Actions;
using UnityEngine;
using ParameterAttribute = elbeRo.StateMachine.Parameters.ParameterAttribute;

namespace GarneNia.StorySystem.Actions.Graphics
{
    /// <summary>
    /// Story action that plays an elbeRo <see cref="EffectComponent"/> at the world position of the StoryView.
    /// </summary>
    [AddComponentMenu("Raltarix/Graphics/Graphics: Play Effect In Story View")]
    public sealed class PlayEffectInStoryView : AbstractGraphicsAction
    {
        /// <summary>
        /// Name of the effect to play.  This name lookup will take precedence over the <see cref="effect"/> property if set.
        /// </summary>
        [SerializeField]
        [Tooltip("Specify the effect by name.")]
        private string effectName = null;

        /// <summary>
        /// Scriptable object definition of the effect to play.  This setting will be ignored if the <see cref="effectName"/> attribute is used to lookup the effect.
        /// </summary>
        [SerializeField]
        private EffectSettings effect = null;

        /// <summary>
        /// Storage location of the effect component instance.
        /// </summary>
        [SerializeField]
        [Parameter(AllowedType = ParameterAttribute.Type.ParameterReference, Optional = ParameterAttribute.OptionalType.Optional)]
        private ObjectParameter store = null;

        /// <summary>
        /// Cached reference of the effect to play.
        /// </summary>
        private EffectComponent effectInstance = null;

        /// <summary>
        /// Gets or sets the scriptable object definition of the effect to play.
        /// </summary>
        public EffectSettings Effect
        {
            get { return effect; }
            set { effect = value; }
        }

        #region AbstractAction Interface Implementations

        /// <inheritdoc />
        public override void OnStateEnter()
        {
            base.OnStateEnter();

            IStoryRuntimeView storyView = Runtime.View;

            if (storyView != null)
            {
                // The close handler destroys the effect with the view, so an effect never outlives
                // the story view that started it.
                storyView.OnClosed += HandleStoryViewClosedEvent;
                // When set, the store receives the instance even when it is null because no effect
                // was specified.
                effectInstance = PlayEffect(storyView);
                if (store != null)
                {
                    store.Value = effectInstance;
                }

                if (effectInstance)
                {
                    // Clears the cached instance when the effect is destroyed elsewhere, so the
                    // close handler never destroys a stale effect.
                    effectInstance.OnDestroyed += HandleEffectInstanceDestroyedEvent;
                }
            }
        }

        #endregion

        #region Initialization Helpers

        /// <summary>
        /// Plays the effect at the world position of the story view.
        /// </summary>
        /// <param name="storyView">The story view the effect is attached to.</param>
        /// <returns>Effect instance if successful, null otherwise.</returns>
        private EffectComponent PlayEffect(IStoryRuntimeView storyView)
        {
            // A non-empty name wins over the settings asset; the asset is only used when the name
            // is empty.
            if (!string.IsNullOrEmpty(effectName))
            {
                return EffectManager.Play(effectName, storyView.Transform, storyView.WorldPosition, Quaternion.identity);
            }
            else if(effect)
            {
                return EffectManager.Play(effect, storyView.Transform, storyView.WorldPosition, Quaternion.identity);
            }

            // With neither a name nor an asset, nothing plays and callers receive null.
            return null;
        }

        #endregion

        #region StoryView Event Handlers

        /// <summary>
        /// Occurs when the story that controls the effect closes.  Triggers destruction of the effect locally.
        /// </summary>
        /// <param name="storyView">Story view instance that has closed.</param>
        private void HandleStoryViewClosedEvent(IStoryRuntimeView storyView)
        {
            // The unity null check covers an effect already destroyed before the view closed.
            if(effectInstance)
            {
                effectInstance.Destroy();
            }
        }

        #endregion

        #region EffectComponent Event Handlers

        /// <summary>
        /// Occurs when an effect instance associated with this action is destroyed.
        /// </summary>
        /// <param name="effect">Effect that has been destroyed.</param>
        private void HandleEffectInstanceDestroyedEvent(EffectComponent effect)
        {
            // Only the instance this action started is forgotten; other effects raising the event
            // are ignored.
            if (effect == effectInstance)
            {
                effectInstance = null;
            }
        }

        #endregion
    }
}
