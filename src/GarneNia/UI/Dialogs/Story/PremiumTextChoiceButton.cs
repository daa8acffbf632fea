/*
 * Adds a gem cost label to the text choice button. The base text refresh runs first; then a
 * premium choice writes its gem cost through ToCredits and shows the cost container only while
 * unpurchased. Other choices do not touch the cost widgets.
 */
using elbeRo.AssetVerifier.Attributes;
using GarneNia.Extensions;
using GarneNia.Platform.Tracking;
using GarneNia.StorySystem.Choices;
using GarneNia.Player;
using StoryTime.StoryStateMachine;
using StoryTime.StoryStateMachine.Choices;
using UnityEngine;
using UnityEngine.UI;

namespace GarneNia.UI.Dialogs.Story
{
	[AddComponentMenu("Larkspur/UI/Dialogs/UI: Premium Text Choice Button")]
	public class PremiumTextChoiceButton : TextChoiceButton
	{
		[SerializeField]
		[VerifyNotNull]
		private Text premiumCosts;

		[SerializeField]
		[VerifyNotNull]
		private GameObject premiumCostsContainer;

		protected override void UpdateDataInternal()
		{
			base.UpdateDataInternal();
			UpdatePremiumCosts();
		}

		private void UpdatePremiumCosts()
		{
			if (Choice is IPremiumChoice)
			{
				IPremiumChoice premiumChoice = Choice as IPremiumChoice;
				premiumCosts.text = premiumChoice.GemCost.ToCredits();
				premiumCostsContainer.SetActive(!premiumChoice.IsPurchased);
			}
		}
	}
}
