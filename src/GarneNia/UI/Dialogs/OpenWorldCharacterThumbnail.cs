/*
 * Shows a character's portrait as a clickable thumbnail. Initialize activates the object,
 * subscribes the click handler on its UGUIEventListener and sets the sprite. A click asks the
 * assigned OpenWorldLocation to travel there.
 */
using elbeRo.General;
using elbeRo.UI.UGUI;
using StoryTime.Characters;
using UnityEngine;
using UnityEngine.UI;

namespace GarneNia.UI.Dialogs
{
	[AddComponentMenu("GarneNia/Open World/Open World: Character Thumbnail")]
	public class OpenWorldCharacterThumbnail : CachedMonoBehaviour
	{
		[SerializeField]
		[elbeRo.AssetVerifier.Attributes.VerifyNotNull]
		private Image characterPortrait;

		public OpenWorldLocation OpenWorldLocation { get; set; }

		public void OnDestroy()
		{
			OpenWorldLocation = null;
		}

		public void Initialize(CharacterSettings character)
		{
			gameObject.SetActive(true);

			GetComponent<UGUIEventListener>().onPointerClick += HandleThumbnailClickEvent;
			characterPortrait.sprite = character.PortraitImage;
		}

		private void HandleThumbnailClickEvent(GameObject button)
		{
			// OpenWorldLocation must be set before the first click, and OnDestroy sets it back to
			// null.
			OpenWorldLocation.TryTravelToLocation();
		}
	}
}
