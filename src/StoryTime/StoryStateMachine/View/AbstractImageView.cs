/*
 * Base story node view that shows a sprite in a UI Image and can mirror it through a Flip effect.
 */
using elbeRo.UI.UGUI.Effects;
using UnityEngine;
using UnityEngine.UI;
using elbeRo.AssetVerifier.Attributes;
using elbeRo.Extensions;

namespace StoryTime.StoryStateMachine.View
{
    public abstract class AbstractImageView : AbstractStoryNodeView
    {
        [SerializeField, VerifyNotNull]
        private Image image;

        private Flip cachedFlipEffectInternal;

        /// <summary>
        /// Fetched on first use from this object, or added if none exists. Unity's bool check also
        /// fetches it again after the component is destroyed.
        /// </summary>
        private Flip cachedFlipEffect
        {
            get
            {
                if (!cachedFlipEffectInternal)
                {
                    cachedFlipEffectInternal = GetComponent<Flip>();
                    if (!cachedFlipEffectInternal)
                    {
                        cachedFlipEffectInternal = gameObject.AddComponent<Flip>();
                    }
                }
                return cachedFlipEffectInternal;
            }
        }

        public void SetImage(Sprite sprite)
        {
            image.ApplySprite(sprite, true, false);
        }

        public void SetFlipX(bool flip)
        {
            // The first flip call may add a Flip component to this GameObject.
            cachedFlipEffect.FlipX = flip;
        }

        public void SetFlipY(bool flip)
        {
            cachedFlipEffect.FlipY = flip;
        }
    }
}
