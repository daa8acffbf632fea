/*
 * Authored data for one open-world location: its name, whether the player must explore it, the key
 * used to look up its cost metadata in EconomySettings, and the characters shown as thumbnails.
 * OpenWorldView matches LocationName against the scene locations and passes the match to
 * OpenWorldLocation.Initialize.
 */
using GarneNia.StorySystem.Nodes;
using StoryTime.Characters;
using System.Collections.Generic;
using UnityEngine;

namespace GarneNia.UI.Dialogs
{
	[System.Serializable]
	public class OpenWorldLocationConfiguration : ScriptableObject
	{
		[SerializeField]
		[Tooltip("If checked, the player will not be able to progress until the location has been explored.")]
		private bool isRequired;

		[SerializeField]
		private string locationName = string.Empty;

		[SerializeField]
		[Tooltip("Corresponds to the key of the premium choice metadata in Chilli representing this location")]
		private string metadataKey = string.Empty;

		[SerializeField]
		private List<CharacterSettings> presentCharacters = new List<CharacterSettings>();

		public string LocationName
		{
			get
			{
				return locationName;
			}
			set
			{
				locationName = value;
			}
		}


		public bool IsRequired
		{
			get
			{
				return isRequired;
			}
			set
			{
				isRequired = value;
			}
		}

		public string MetadataKey
		{
			get
			{
				return metadataKey;
			}
			set
			{
				metadataKey = value;
			}
		}

		public List<CharacterSettings> PresentCharacters
		{
			get
			{
				return presentCharacters;
			}
		}

		public OpenWorldNode OpenWorldNode
		{
			get;
			set;
		}

		/// <summary>
		/// Builds a runtime copy bound to a node and leaves the asset untouched. The character list
		/// is a new list holding the same CharacterSettings references, so adding or removing
		/// entries on the copy does not change the original.
		/// </summary>
		public OpenWorldLocationConfiguration Instantiate(OpenWorldNode openWorldNode)
		{
			OpenWorldLocationConfiguration newInstance = ScriptableObject.CreateInstance<OpenWorldLocationConfiguration>();
			newInstance.locationName = locationName;
			newInstance.isRequired = isRequired;
			newInstance.metadataKey = metadataKey;
			newInstance.presentCharacters = new List<CharacterSettings>(PresentCharacters);
			newInstance.OpenWorldNode = openWorldNode;
			return newInstance;
		}
	}
}
