/*
 * Holds the ordered list of seasons and answers season and story queries through static methods.
 * These fetch the database registered for StoryController from RuntimeDatabaseManager and cast it
 * to StoryDatabase. The Seasons property reads the referenced database's seasons when the
 * reference is in use and loaded, and this instance's own list otherwise, and every query goes
 * through it. Stories are found by asking each season in order, so the first season with a match
 * wins.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using elbeRo.AssetVerifier.Attributes;
using elbeRo.Attributes;
using elbeRo.Database;
using elbeRo.Pooling;

namespace StoryTime.StoryStateMachine
{
	[System.Serializable]
	public class StoryDatabaseAsset : AssetSystem.Assets.AbstractAsset<StoryDatabase> { }
	public class StoryDatabase : AssetSystem.Database.AbstractGenericObjectDatabaseReference<StoryController, StoryDatabase, StoryDatabaseAsset>
	{
		[SerializeField]
		[VerifyContiguous]
		[HideInInspector]
		private List<Season> seasons;

		/// <summary>
		/// With UseReference set but the reference not yet loaded, the local list is returned
		/// instead.
		/// </summary>
		private List<Season> Seasons { get { return UseReference && reference.IsLoaded ? reference.GetAsset<StoryDatabase>().seasons : seasons; } }

		protected override void OnEnable()
		{
			base.OnEnable();

			// Serialized data may leave the list null, while Seasons and the queries read it
			// without checks.
			if (seasons == null)
				seasons = new List<Season>();
		}

		public static IStoryController GetEpisode(GarneNia.Platform.Data.EpisodeMetadata episodeMetadata)
		{
			AbstractGenericObjectDatabase<StoryController> obj;
			// Each static query needs a StoryDatabase registered for StoryController before it is
			// called.
			RuntimeDatabaseManager.TryGetDatabase<StoryController>(out obj);
			StoryDatabase database = obj as StoryDatabase;

			for (int i = 0; i < database.Seasons.Count; i++)
			{
				Season season = database.Seasons[i];

				IStoryController story = season.GetEpisode(episodeMetadata);
				if (story != null)
					return story;
			}

			return null;
		}

		public static void GetStories(IList<IStoryController> stories)
		{
			AbstractGenericObjectDatabase<StoryController> obj;
			RuntimeDatabaseManager.TryGetDatabase<StoryController>(out obj);
			StoryDatabase database = obj as StoryDatabase;

			// The array of Season is read through IList of ISeason, and each season appends its
			// non-null stories to the caller's list in season order.
			IList<ISeason> seasons = database.Seasons.ToArray();

			for (int i = 0; i < seasons.Count; i++)
			{
				ISeason season = seasons[i];
				season.GetStories(stories);
			}
		}

		public static void GetSeasons(IList<ISeason> seasons)
		{
			AbstractGenericObjectDatabase<StoryController> obj;
			RuntimeDatabaseManager.TryGetDatabase<StoryController>(out obj);
			StoryDatabase database = obj as StoryDatabase;

			List<Season> dbSeasons = database.Seasons;

			for (int i = 0; i < dbSeasons.Count; i++)
			{
				seasons.Add(dbSeasons[i]);
			}
		}

		public static ISeason GetPreviousSeason(ISeason season)
		{
			// The pooled list is used only inside the using block, and the neighbouring season is
			// returned before the list is disposed.
			using (var q = CachedList<ISeason>.Get())
			{
				GetSeasons(q);
				int index = q.IndexOf(season);

				// With seasons S1, S2 and S3, the previous of S2 is S1; the first season, or a
				// season that is not found, gives null.
				if (index > 0)
					return q[index - 1];
			}

			return null;
		}

		public static ISeason GetNextSeason(ISeason season)
		{
			using (var q = CachedList<ISeason>.Get())
			{
				GetSeasons(q);
				int index = q.IndexOf(season);

				// With seasons S1, S2 and S3, the next of S2 is S3, and the next of S3 is null.
				if (index < q.Count - 1)
					return q[index + 1];
			}

			return null;
		}

		public int GetNumSeasons()
		{
			return Seasons.Count;
		}

		public ISeason GetSeasonAt(int index)
		{
			return Seasons[index];
		}

		/// <summary>
		/// Matches the story by reference against each season's list, and the out value stays null
		/// when nothing matches.
		/// </summary>
		public static bool TryGetSeason(IStoryController story, out ISeason season)
		{
			season = null;

			AbstractGenericObjectDatabase<StoryController> obj;
			RuntimeDatabaseManager.TryGetDatabase<StoryController>(out obj);
			StoryDatabase database = obj as StoryDatabase;

			for (int i = 0; i < database.Seasons.Count; i++)
			{
				Season storySeason = database.Seasons[i];

				if (storySeason.Contains(story))
				{
					season = storySeason;
					return true;
				}
			}

			return false;
		}

		public static bool TryGetSeason(string seasonId, out Season season)
		{
			season = null;

			AbstractGenericObjectDatabase<StoryController> obj;
			RuntimeDatabaseManager.TryGetDatabase<StoryController>(out obj);
			StoryDatabase database = obj as StoryDatabase;

			for (int i = 0; i < database.Seasons.Count; i++)
			{
				Season storySeason = database.Seasons[i];

				// Ids are compared with exact string equality.
				if(storySeason.Id == seasonId)
				{
					season = storySeason;
					return true;
				}
			}

			return false;
		}

		public static ISeason FindSeason(Predicate<ISeason> predicate)
		{
			AbstractGenericObjectDatabase<StoryController> obj;
			RuntimeDatabaseManager.TryGetDatabase<StoryController>(out obj);
			StoryDatabase database = obj as StoryDatabase;

			for (int i = 0; i < database.Seasons.Count; i++)
			{
				Season storySeason = database.Seasons[i];

				if (predicate(storySeason))
					return storySeason;
			}

			return null;
		}

		public static void FindAllSeasons(IList<ISeason> list, Predicate<ISeason> predicate)
		{
			AbstractGenericObjectDatabase<StoryController> obj;
			RuntimeDatabaseManager.TryGetDatabase<StoryController>(out obj);
			StoryDatabase database = obj as StoryDatabase;

			for (int i = 0; i < database.Seasons.Count; i++)
			{
				Season storySeason = database.Seasons[i];

				// Appends matches in season order without clearing the list.
				if (predicate(storySeason))
					list.Add(storySeason);
			}
		}
	}
}
