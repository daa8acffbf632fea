/*
 * Shows one character's avatar under avatarParent, shifts it by that character's bar offset and
 * moves the avatar so its Face child sits at avatarParent's origin. SetCharacter first undoes the
 * previously applied offset, so offsets never accumulate when an item is reused from the pool. The
 * avatar is destroyed when the item is disabled, when it is returned to the pool and before each
 * new character is set. The AvatarInstance setter works only in the editor outside play mode.
 */
using System.Collections.Generic;
using GarneNia.Character;
using elbeRo.AssetVerifier.Attributes;
using elbeRo.Exceptions;
using elbeRo.Extensions;
using UnityEngine;
using elbeRo.Pooling;
using UnityEngine.UI;

namespace GarneNia.UI.Dialogs.Story
{
	[AddComponentMenu("Raltarix/UI/Dialogs/UI: Character Group List Item")]
	[ExecuteInEditMode]
	public class CharacterGroupListItem : elbeRo.General.CachedMonoBehaviour
	{
		public ICharacterRecord Record 
		{
			get
			{
				return characterRecord;
			}
			private set
			{
				characterRecord = value;
			}
		}
		private ICharacterRecord characterRecord;


		public GameObject AvatarInstance
		{
			get
			{
				return avatarInstance;
			}
			set
			{
				// Assigning the avatar is allowed only in the editor while not playing; anywhere
				// else it throws EditorOnlyException.
				if(Application.isPlaying || !Application.isEditor)
				{
					throw new EditorOnlyException();
				}

				avatarInstance = value;

				if(avatarInstance)
				{
					avatarInstance.transform.SetParent(avatarParent);
					avatarInstance.transform.localScale = Vector3.one;
					avatarInstance.transform.localPosition = Vector3.zero;
					avatarInstance.transform.localRotation = Quaternion.identity;
					CenterAvatarFace(avatarInstance.GetComponent<AvatarRuntime>());
				}
			}
		}

		[VerifyNotNull]
		[SerializeField]
		private Transform avatarParent;
		private GameObject avatarInstance;
		private Vector2 appliedBarOffset;

		[SerializeField]
		private bool showRelationShopEffects = true;

		private void OnDisable()
		{
			DestroyAvatar();
		}

		public void SetCharacter(ICharacterRecord characterRecord)
		{
			DestroyAvatar();
			// For example, if the previous character had an offset of (0,10) and the next has
			// (5,0), (0,10) is subtracted here and (5,0) is added below.
			if (appliedBarOffset != Vector2.zero)
			{
				avatarParent.GetComponent<RectTransform>().anchoredPosition -= appliedBarOffset;
				appliedBarOffset = Vector2.zero;
			}
			this.characterRecord = characterRecord;

			// A null record leaves the item empty, with no avatar and no offset.
			if (characterRecord == null)
				return;


			var runtime = GarneNia.Character.Avatar.Instantiate(characterRecord, avatarParent, null, null);
			runtime.ShowRelationShopEffects = showRelationShopEffects;
			avatarInstance = runtime.gameObject;

			if(characterRecord.Settings.UiPreferences != null)
			{
				// The offset is added to the current position; the previously applied offset is
				// removed at the start of each SetCharacter call.
				appliedBarOffset = characterRecord.Settings.UiPreferences.characterBarOffset;
				avatarParent.GetComponent<RectTransform>().anchoredPosition += appliedBarOffset;
			}

			CenterAvatarFace(runtime);
		}

		private void CenterAvatarFace(AvatarRuntime runtime)
		{
			if (runtime)
			{
				var face = runtime.transform.Find("Face");
				if (face)
				{
					// Subtracts the Face position expressed in avatarParent's local space. For a
					// face at (3,-2) there, the avatar moves by (-3,2). A missing Face child
					// leaves the avatar where it is.
					runtime.transform.localPosition -= avatarParent.InverseTransformPoint(face.position);
				}
			}
		}

		public void DestroyAvatar()
		{
			if (avatarInstance)
			{
				avatarInstance.Destroy();
				avatarInstance = null;
			}
		}

		/// <summary>
		/// Clears Record so a pooled item no longer matches the removed character in
		/// RemoveCharacter lookups. The bar offset stays until the next SetCharacter call.
		/// </summary>
		void OnReturnedToPool()
		{
			DestroyAvatar();
			Record = null;
		}
	}
}
