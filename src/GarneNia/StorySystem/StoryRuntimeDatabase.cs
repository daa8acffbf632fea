/*
 * Stores one StoryRecord per story controller, matched by controller Id. It returns the existing
 * record or creates, adds and returns a fresh one.
 */
using System;
using System.Runtime.Serialization;
using UnityEngine;
using elbeRo.Database;
using GarneNia.Platform;
using GarneNia.Platform.Data;
using StoryTime.StoryStateMachine;

namespace GarneNia.StorySystem
{
	[Serializable, DataContract]
	public sealed class StoryRuntimeDatabase : RuntimeDatabase<StoryRecord>
	{
		public													StoryRuntimeDatabase(StoryRuntimeDatabase rhs) : base(rhs)
		{
		}

		public													StoryRuntimeDatabase()
		{
		}

		/// <summary>
		/// Returns the saved record for this controller or creates and adds a new one; the record's
		/// bool conversion tests whether a valid record was found.
		/// </summary>
		public IStoryRecord										LoadOrCreateRecord(IStoryController controller)
		{
			StoryRecord record									= FindFirst(r => r.StoryController.Id == controller.Id);
			if(!record)
			{
				EpisodeMetadata episodeMetadata					= EconomySettings.Instance.GetMetadata<EpisodeMetadata>(controller.GetBehaviour<RaltarixStoryExtension>().Key);
				record											= new StoryRecord(episodeMetadata, controller);
				Add(record);
			}
			return record;
		}

		/// <summary>
		/// Resolves the controller from the episode metadata through StoryDatabase first. Unlike
		/// the other overload, it passes on the given metadata instead of looking it up.
		/// </summary>
		public IStoryRecord										LoadOrCreateRecord(EpisodeMetadata episodeMetadata)
		{
			IStoryController controller							= StoryDatabase.GetEpisode(episodeMetadata);
			StoryRecord record									= FindFirst(r => r.StoryController.Id == controller.Id);
			if(!record)
			{
				record											= new StoryRecord(episodeMetadata, controller);
				Add(record);
			}
			return record;
		}
	}
}
