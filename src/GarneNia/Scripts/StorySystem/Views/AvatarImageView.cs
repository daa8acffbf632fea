/*
 * Extends the avatar view so its list of UI images is enabled before a character is added, and
 * disabled only once the base removal completes.
 */
using System;
using System.Collections.Generic;
using GarneNia.StorySystem;
using GarneNia.StorySystem.Views;
using UnityEngine;
using UnityEngine.UI;

namespace GarneNia.Scripts.StorySystem.Views
{
	public class AvatarImageView : AvatarView
	{
		[SerializeField]
		private List<Image> _avatarImageList;

		//turn disable the avatar images until we have a character
		public override void OnCharacterAdded(ICharacterViewRecord characterViewRecord)
		{
			ToggleInnerImages(true);
			
			base.OnCharacterAdded(characterViewRecord);
		}

		public override void OnCharacterRemoved(ICharacterViewRecord characterViewRecord, Action onComplete = null)
		{
			// The base view invokes this callback only when it hides the current visible
			// character, so any other removal leaves the images enabled.
			base.OnCharacterRemoved(characterViewRecord, ()=>
			{
				ToggleInnerImages(false);
				onComplete?.Invoke();
			});
		}

		private void ToggleInnerImages(bool enable)
		{
			foreach (var image in _avatarImageList)
			{
				image.enabled = enable;
			}
		}
	}
}
