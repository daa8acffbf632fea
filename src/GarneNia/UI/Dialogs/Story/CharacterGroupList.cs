/*
 * Keeps a layout group of pooled character items, one for each distinct non-player character
 * record. The activeCharacters list mirrors which records currently have an item and is used to
 * reject duplicates. UpdateCharacters rebuilds the whole list from the runtime's characters whose
 * view record has Overflow set, and Clear empties both the list and the layout's items.
 */
using System;
using System.Collections.Generic;
using GarneNia.Character;
using GarneNia.StorySystem;
using elbeRo.AssetVerifier.Attributes;
using elbeRo.Extensions;
using elbeRo.Pooling;
using UnityEngine;
using UnityEngine.UI;

namespace GarneNia.UI.Dialogs.Story
{
	[AddComponentMenu("Raltarix/UI/Dialogs/UI: Character Group List")]
	public class CharacterGroupList : elbeRo.General.CachedMonoBehaviour
	{
		[SerializeField]
		[VerifyNotNull]
		private GameObject characterPrefab;

		[SerializeField]
		[VerifyNotNull]
		private LayoutGroup layoutGroup;
		private List<ICharacterRecord> activeCharacters = new List<ICharacterRecord>();

		protected override void Awake ()
		{
			base.Awake ();

			// The prefab acts as an inactive template. Each pooled copy is activated explicitly
			// after it is instantiated.
			characterPrefab.SetActive(false);
		}

		protected override void OnEnable()
		{
			base.OnEnable();

			characterPrefab.SetActive(false);
		}

		private void OnParentBeingDeactivated()
		{
			characterPrefab.SetActive(false);
			Clear();
		}

		public void AddCharacter(ICharacterRecord characterRecord)
		{
			// Player records and records that already have an item are ignored, so repeated calls
			// are harmless.
			if (characterRecord.IsPlayer || Contains(characterRecord))
				return;

			// The record's AppearsAtBackOfCharacterBar setting is passed straight into the pool
			// instantiation together with the parent and the template's scale.
			var instance = GameObjectPool.Instantiate(characterPrefab, layoutGroup.transform, null, null, characterPrefab.transform.localScale, characterRecord.Settings.AppearsAtBackOfCharacterBar);

			instance.SetActive(true);

			var characterGroupItem = instance.GetComponent<CharacterGroupListItem>();

			characterGroupItem.SetCharacter(characterRecord);

			activeCharacters.Add(characterRecord);
		}

		public bool RemoveCharacter(ICharacterRecord characterRecord)
		{
			if (Contains(characterRecord))
			{
				// Only the first item holding the record is returned to the pool. The method still
				// returns true when the record was tracked, even if no matching item is found.
				var characterGroupListItems = layoutGroup.GetComponentsInChildren<CharacterGroupListItem>();

				for (int i = 0; i < characterGroupListItems.Length; i++)
				{
					if (characterGroupListItems[i].Record == characterRecord)
					{
						GameObjectPool.ReturnToPool(characterGroupListItems[i].gameObject);
						break;
					}
				}

				activeCharacters.Remove(characterRecord);
				return true;
			}

			return false;
		}

		private bool Contains(ICharacterRecord characterRecord)
		{
			return activeCharacters.Contains(characterRecord);
		}

		public void UpdateCharacters(IStoryRuntime storyRuntime)
		{
			Clear();

			using (var characters = CachedList<ICharacterViewRecord>.Get())
			{
				// Only characters whose view record has Overflow set are shown. Each one goes
				// through AddCharacter, which skips players and duplicates.
				storyRuntime.FindAllCharacters(characters, record => record.Overflow);

				for (int i = 0; i < characters.Count; i++)
				{
					var viewRecord = characters[i];

					AddCharacter(viewRecord.Record);
				}
			}
		}

		public void Clear()
		{
			activeCharacters.Clear();
			layoutGroup.ClearItems<CharacterGroupListItem>();
		}
	}
}
