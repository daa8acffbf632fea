/*
 * Holds the saved state of one story playthrough on top of the base record: the background and
 * music asset references, the characters on screen with their tag and overflow flag, and the
 * open-world locations visited. Unlock, finish and reward status are read live from the player's
 * inventory through the controller's RaltarixStoryExtension. Progress is worked out from graph
 * paths toward the node carrying a FinishStory action. Reset returns everything to empty, and
 * OnDeserialized replaces members missing from older save data with empty values, so later calls
 * do not meet null lists or references.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using UnityEngine;
using elbeRo.Graphs;
using elbeRo.StateMachine;
using elbeRo.Database;
using GarneNia.Character;
using GarneNia.Rendering;
using GarneNia.Audio;
using GarneNia.Platform;
using GarneNia.Platform.Data;
using GarneNia.UI.Dialogs.Story.OpenWorld;
using AudioSettings = GarneNia.Audio.AudioSettings;

namespace GarneNia.StorySystem
{
	[Serializable, DataContract]
	public sealed class StoryRecord : StoryTime.StoryStateMachine.StoryRecord, IStoryRecord
	{
		[SerializeField, DataMember, Obsolete("Do not use anymore. Progress is get with a AStart algorithm calculating the distance to the last node in the story.")]
		private float							progress			= 0.0f;
		
		/// <summary>
		/// Not serialized; the EpisodeMetadata property fills it lazily, so it is fetched again
		/// after a load.
		/// </summary>
		[NonSerialized]
		private EpisodeMetadata					episodeMetadata		= null;

		[SerializeField, DataMember, Obsolete("Use characterViews to store the state of a character.")]
		private List<CharacterRecordRef>		characters			= new List<CharacterRecordRef>();




		[SerializeField, DataMember]
		private AssetRef<BackgroundSettings>	background			= new AssetRef<BackgroundSettings>(IdAsset.InvalidId);

		[SerializeField, DataMember]
		private AssetRef<AudioSettings>			music				= new AssetRef<AudioSettings>(IdAsset.InvalidId);


		/// <summary>
		/// OptionalField lets data written before this member existed still deserialize;
		/// OnDeserialized then supplies the missing list.
		/// </summary>
		[SerializeField, DataMember, OptionalField(VersionAdded = 2)]
		private List<CharacterViewRecord>		characterViews		= new List<CharacterViewRecord>();




		
		/// <summary>
		/// One entry per AddVisitedLocation call, in call order.
		/// </summary>
		[SerializeField, DataMember]
		private List<OpenWorldLocationRecord>	openWorldLocations	= new List<OpenWorldLocationRecord>();




		public StoryRecord(EpisodeMetadata episodeMetadata, StoryTime.StoryStateMachine.IStoryController storyController) : base(storyController)
		{
		}




		[IgnoreDataMember]
		public BackgroundSettings				Background			{ get { return background.Asset; } }
		[IgnoreDataMember]
		public AssetRef<BackgroundSettings>		BackgroundAssetRef	{ get { return background; } }

		[IgnoreDataMember]
		public AudioSettings					Music				{ get { return music.Asset; } }
		[IgnoreDataMember]
		public AssetRef<AudioSettings>			MusicAssetRef		{ get { return music; } }

		/// <summary>
		/// Unlocked means the player owns the episode's inventory item; this needs an
		/// RaltarixStoryExtension behaviour on the controller.
		/// </summary>
		[IgnoreDataMember]
		public bool								IsUnlocked			{ get { RaltarixStoryExtension extension = StoryController.GetBehaviour<RaltarixStoryExtension>(); return EconomySettings.Instance.GetPlayerInventoryItem<EpisodePlayerInventoryItem>(extension.ItemKey) != null; } }
		/// <summary>
		/// A locked episode always reports unfinished, even if its progress has reached 1.
		/// </summary>
		[IgnoreDataMember]
		public bool								IsFinished			{ get { if(!IsUnlocked) { return false; } else { return GetProgress() >= 1.0f; } } }
		/// <summary>
		/// False when the player does not own the episode item.
		/// </summary>
		[IgnoreDataMember]
		public bool								IsRewardRedeemed	{ get { RaltarixStoryExtension extension = StoryController.GetBehaviour<RaltarixStoryExtension>(); EpisodePlayerInventoryItem item = EconomySettings.Instance.GetPlayerInventoryItem<EpisodePlayerInventoryItem>(extension.ItemKey); return item == null ? false : item.RewardRedeemed; } }
		/// <summary>
		/// Looked up once by the extension's Key and then cached on this record.
		/// </summary>
		[IgnoreDataMember]
		public EpisodeMetadata					EpisodeMetadata		{ get { if(episodeMetadata == null) { episodeMetadata = EconomySettings.Instance.GetMetadata<EpisodeMetadata>(StoryController.GetBehaviour<RaltarixStoryExtension>().Key); } return episodeMetadata; } }
		/// <summary>
		/// Counts entries, and AddVisitedLocation does not check for repeats, so a location added
		/// twice counts twice.
		/// </summary>
		[IgnoreDataMember]
		public int								NumVisitedLocations	{ get { return openWorldLocations.Count; } }

		

		/// <summary>
		/// Assigns through AssetRef's implicit conversion from the asset. The reference is what
		/// gets serialized, and StoryRuntime.Start reapplies it later.
		/// </summary>
		public void SetBackground(BackgroundSettings background)
		{
			this.background = background;
		}

		public void SetMusic(AudioSettings audio)
		{
			this.music = audio;
		}

		/// <summary>
		/// Entries are matched by reference to their character record. A second add of the same
		/// record returns false and keeps the existing tag and overflow; StoryRuntime updates
		/// existing entries instead of adding them again.
		/// </summary>
		public bool AddCharacter(ICharacterRecord characterRecord, string tag, bool overflow)
		{
			if(!ContainsCharacter(characterRecord))
			{
				CharacterViewRecord characterViewRecord = new CharacterViewRecord(characterRecord, tag, overflow);
				characterViews.Add(characterViewRecord);
				return true;
			}
			return false;
		}

		/// <summary>
		/// Returns false when the character has no view entry; otherwise it removes that entry.
		/// </summary>
		public bool RemoveCharacter(ICharacterRecord characterRecord)
		{
			ICharacterViewRecord record;
			if(TryGetCharacterViewRecord(characterRecord, out record))
			{
				characterViews.Remove(record as CharacterViewRecord);
				return true;
			}
			return false;
		}

		private bool ContainsCharacter(ICharacterRecord characterRecord)
		{
			return characterViews.Find(record => record.Record == characterRecord) != null;
		}
		
		public bool TryGetCharacterViewRecord(ICharacterRecord characterRecord, out ICharacterViewRecord characterViewRecord)
		{
			characterViewRecord = characterViews.Find(record => record.Record == characterRecord);
			return characterViewRecord != null;
		}
		
		public int GetNumCharacters()
		{
			return characterViews.Count;
		}
		
		/// <summary>
		/// Throws on an out-of-range index, unlike GetVisitedLocationAt, which returns null.
		/// </summary>
		public ICharacterRecord GetCharacterAt(int index)
		{
			return characterViews[index].Record;
		}
		
		/// <summary>
		/// Appends matches to the caller's list in display order without clearing the list first.
		/// </summary>
		public void FindAllCharacters(IList<ICharacterViewRecord> list, Predicate<ICharacterViewRecord> predicate)
		{
            for (int i=0; i<characterViews.Count; i++)
            {
                CharacterViewRecord record = characterViews[i];
				if(predicate(record))
				{
					list.Add(record);
				}
            }
		}
		
		public ICharacterViewRecord FindFirstCharacter(System.Predicate<ICharacterViewRecord> predicate)
		{
			for(int i=0; i<characterViews.Count; i++)
			{
				CharacterViewRecord record = characterViews[i];
				if(predicate(record))
				{
					return record;
				}
			}
			return null;
		}

		public void AddVisitedLocation(string openWorldLocationName)
		{
			OpenWorldLocationRecord record = new OpenWorldLocationRecord(openWorldLocationName);
			openWorldLocations.Add(record);
		}

		public bool HasVisitedLocation(string openWorldLocationName)
		{
			return openWorldLocations.Exists(x => x.LocationName == openWorldLocationName);
		}

		public OpenWorldLocationRecord GetVisitedLocationAt(int index)
		{
			if(index < 0 || index >= openWorldLocations.Count)
			{
				return null;
			}
			return openWorldLocations[index];
		}
		
		/// <summary>
		/// Asset references go back to the invalid id rather than null, matching the field
		/// initializers. The obsolete characters list is cleared too.
		/// </summary>
		public override void Reset()
		{
			base.Reset();


			background		= new AssetRef<BackgroundSettings>(IdAsset.InvalidId);
			music			= new AssetRef<AudioSettings>(IdAsset.InvalidId);
			
			characters.Clear();
			
			if(characterViews != null)
			{
				characterViews.Clear();
			}
			
			openWorldLocations.Clear();
		}

		protected override void OnDeserialized()
		{
			base.OnDeserialized();

			if(background == null)
			{
				background = new AssetRef<BackgroundSettings>(IdAsset.InvalidId);
			}

			if(music == null)
			{
				music = new AssetRef<AudioSettings>(IdAsset.InvalidId);
			}

			if(characterViews == null)
			{
				characterViews = new List<CharacterViewRecord>();
			}

			if(openWorldLocations == null)
			{
				openWorldLocations = new List<OpenWorldLocationRecord>();
			}
		}

		/// <summary>
		/// Compares node counts on two paths to the FinishStory node: one from the first valid node
		/// and one from the current node. With 10 and 4 nodes the result is 1 - 3/10 = 0.7, and a
		/// current path of 1 node gives 1.0. Returns 0 when the current node is not found or when
		/// either path is empty.
		/// </summary>
		public float GetProgress()
		{
			StoryTime.StoryStateMachine.IStory story = StoryController.Graph as StoryTime.StoryStateMachine.IStory;
			var currentNode = story.FindNode(CurrentStateUniqueHash);
			if(currentNode != null)
			{
				var firstNode = story.GetFirstValidNode();
				var lastNode = GetLastNode(story);
				// Both paths use pooled lists, which the using blocks hand back to the pool.
				using(var path = elbeRo.Pooling.CachedList<INode>.Get())
				{
					story.GetPath(path, firstNode, lastNode);
					if(path.Count > 0)
					{
						using(var currentPath = elbeRo.Pooling.CachedList<INode>.Get())
						{
							story.GetPath(currentPath, currentNode, lastNode);
							if(currentPath.Count > 0)
							{
								return 1.0f - Mathf.Clamp01((float)(currentPath.Count - 1) / path.Count);
							}
						}
					}
				}
			}
			return 0.0f;
		}

		/// <summary>
		/// Puts the record in its finished position: the state becomes the same FinishStory node
		/// that GetProgress measures toward.
		/// </summary>
		public void SetCurrentNodeToLastNode()
		{
			var story = StoryController.Graph as StoryTime.StoryStateMachine.IStory;
			var lastNode = GetLastNode(story);
			SetState(lastNode as IState);
		}

		/// <summary>
		/// Returns the first node carrying a FinishStory action, searched recursively through the
		/// graph.
		/// </summary>
		private INode GetLastNode(StoryTime.StoryStateMachine.IStory story)
		{
			return story.NodesRecursive.Find(node => HasAction<GarneNia.StorySystem.Actions.Story.FinishStory>(node as StoryTime.StoryStateMachine.Nodes.IStoryNode));
		}

		/// <summary>
		/// Tests with 'is', so subclasses and interface implementations of T also match.
		/// </summary>
		private bool HasAction<T>(StoryTime.StoryStateMachine.Nodes.IStoryNode state)
		{
			for(int i=0; i<state.NumActions; ++i)
			{
				var action = state.GetAction(i);
				if(action is T)
				{
					return true;
				}
			}
			return false;
		}
	}
}
