using System.Collections.Generic;

using elbeRo.Database;

namespace StoryTime.StoryStateMachine
{
	/// <summary>
	/// the contract if a season
	/// </summary>
	public interface ISeason : IIdAsset
	{
		/// <summary>
		/// A season is an IIdAsset, so it can be fetched from an object database by Id.
		/// </summary>
		string SeasonName
		{
			get;
		}

		/// <summary>
		/// returns the number of stories avialable in this season
		/// </summary>
		/// <value>The number stories.</value>
		int NumStories
		{
			get;
		}

		/// <summary>
		/// returns thge available stories to the list `result`
		/// </summary>
		void GetStories (IList<IStoryController> result);

		/// <summary>
		/// retruns true if the season contains the specified story
		/// </summary>
		bool Contains (IStoryController story);

		/// <summary>
		/// returns the next story in the season or null if the last story has is passed
		/// </summary>
		IStoryController GetNextStory (IStoryController story);

		/// <summary>
		/// returns the previous story, null if the first story is passed
		/// </summary>
		IStoryController GetPreviousStory (IStoryController story);

		/// <summary>
		/// gets the story at the specified index or null if the index is out of bounds
		/// </summary>
		IStoryController GetStoryAt (int index);
	}
}
