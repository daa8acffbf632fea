/*
 * Choice button that shows an ImageChoice's sprite and marks its highlight state through the
 * ColorEffect components on itself and its children. Highlighting disables those effects and
 * unhighlighting enables them. Buttons start highlighted and are set back to highlighted when
 * returned to the pool.
 */
using elbeRo.Extensions;
using elbeRo.UI.UGUI.Effects;
using StoryTime.StoryStateMachine.Choices;
using UnityEngine;
using UnityEngine.UI;

namespace GarneNia.UI.Dialogs.Story
{
	[AddComponentMenu("Raltarix/UI/Dialogs/UI: Image Choice Button")]
	public class ImageChoiceButton : AbstractChoiceButton
	{
		[SerializeField]
		[elbeRo.AssetVerifier.Attributes.VerifyNotNull]
		private Image icon;

		/// <summary>
		/// Starts as an empty array, so a Highlight call before Awake loops over nothing.
		/// </summary>
		private ColorEffect[] cachedColorEffects = new ColorEffect[0];
		private bool highlighted = true;

		protected override void Awake()
		{
			base.Awake();

			cachedColorEffects = GetComponentsInChildren<ColorEffect>();
			Highlight(highlighted);
		}

		protected override void UpdateDataInternal()
		{
			ImageChoice imageChoice = Choice as ImageChoice;
			// A choice that is not an ImageChoice leaves the icon unchanged.
			if (imageChoice)
			{
				icon.ApplySprite(imageChoice.Image);
			}
		}

		public void Highlight(bool highlight)
		{
			highlighted = highlight;

			for (int i = 0; i < cachedColorEffects.Length; i++)
			{
				cachedColorEffects[i].enabled = !highlight;
			}
		}

		private void OnReturnedToPool()
		{
			Highlight(true);
		}
	}
}
