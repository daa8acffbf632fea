using System;

namespace GooglePlayGames.BasicApi.SavedGame
{
	/// <summary>
	/// Saved game metadata object that contains information about a saved
	/// game, excluding the saved game data itself.
	/// </summary>
	public interface ISavedGameMetadata
	{
		bool IsOpen { get; }
		string Filename { get; }
		string Description { get; }
		string CoverImageURL { get; }
		/// <summary>
		/// UseLongestPlaytime relies on this value when resolving conflicts.
		/// </summary>
		TimeSpan TotalTimePlayed { get; }
		DateTime LastModifiedTimestamp { get; }
	}
}
