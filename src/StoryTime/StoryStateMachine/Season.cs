/*
 * An asset that groups an ordered list of story controllers under a GUID id and a name. Enabling
 * it creates the list if it is missing and assigns a new GUID when the id is empty, so an asset
 * loaded without an id receives one. Navigation between stories uses list positions, and episode
 * lookup matches a key stored on each story's behaviour.
 */
using elbeRo.AssetVerifier.Attributes;
using elbeRo.Attributes;
using GarneNia.Platform.Data;
using GarneNia.StorySystem;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using elbeRo.Database;

namespace StoryTime.StoryStateMachine
{
	[AddComponentMenu("Season")]
	public class Season : ScriptableObject, ISeason, IIdAsset
	{
		public static readonly string InvalidId = null;

		[SerializeField]
		[Guid]
		[VerifyNotNullOrEmpty]
		private string id = InvalidId;
		[SerializeField]
		private string seasonName = null;
		[SerializeField]
		[VerifyContiguous]
		[HideInInspector]
		private List<StoryController> stories = null;
		
		[SerializeField]
		[VerifyNotNull]
		[HideInInspector]
		private StoryDatabase database = null;

		public string Id { get { return id; } }
		public string SeasonName { get { return seasonName; } }
		public int NumStories { get { return stories.Count; } }

		private void OnEnable()
		{
			if (stories == null)
				stories = new List<StoryController>();

			hideFlags = HideFlags.HideInHierarchy;

			// Only an empty id is replaced, so an existing id survives every reload.
			if (string.IsNullOrEmpty(id))
				InitId();
		}

		public void InitId()
		{
			// Overwrites the current id with a fresh GUID in its default hyphenated string form.
			id = System.Guid.NewGuid().ToString();
		}

		public void GetStories(IList<IStoryController> result)
		{
			// Null entries are skipped, and the stories are appended to the caller's list without
			// clearing it.
			for (int i = 0; i < stories.Count; i++)
			{
				StoryController story = stories[i];

				if (story != null)
					result.Add(story);
			}
		}

		public bool Contains(IStoryController story)
		{
			// Compares by reference against the serialized story list.
			return stories.Contains(story as StoryController);
		}

		public IStoryController GetEpisode(EpisodeMetadata episodeMetadata)
		{
			// Every story must have an RaltarixStoryExtension behaviour, otherwise the key lookup
			// throws.
			return stories.Find(x => x.GetBehaviour<RaltarixStoryExtension>().Key == episodeMetadata.Key);
		}

		public IStoryController GetNextStory(IStoryController story)
		{
			// With stories A, B and C, the next of B is C, the next of C is null, and a story that
			// is not in the list also gives null.
			int index = stories.IndexOf(story as StoryController);

			if (index != -1)
			{
				index++;

				if (index < stories.Count)
					return stories[index];
			}

			return null;
		}

		public IStoryController GetPreviousStory(IStoryController story)
		{
			// With stories A, B and C, the previous of B is A, and the previous of A is null.
			int index = stories.IndexOf(story as StoryController);

			if (index != -1)
			{
				index--;

				if (index >= 0)
					return stories[index];
			}

			return null;
		}

		public IStoryController GetStoryAt(int index)
		{
			// Throws for an index outside 0 to NumStories - 1.
			return stories[index];
		}
	}
}
