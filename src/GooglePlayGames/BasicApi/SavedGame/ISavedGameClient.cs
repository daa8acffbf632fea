using System;
using System.Collections.Generic;

namespace GooglePlayGames.BasicApi.SavedGame
{
	/// <summary>
	/// Status codes returned from some saved game requests.
	/// </summary>
	public enum SavedGameRequestStatus
	{
		/// <summary>
		/// The request was successful.
		/// </summary>
		Success = 1,

		/// <summary>
		/// The request was not attempted because authentication timed out.
		/// </summary>
		TimeoutError = -1,

		/// <summary>
		/// The request was not attempted due to errors like loss of network, etc.
		/// These errors are recoverable, and applications can attempt a later retry.
		/// </summary>
		InternalError = -2,

		/// <summary>
		/// The user does not have access to the application.
		/// </summary>
		AuthenticationError = -3,

		/// <summary>
		/// The request failed because of invalid input.
		/// </summary>
		BadInputError = -4,
	}

	/// <summary>
	/// Interface to support saved game functionality.
	/// </summary>
	public interface ISavedGameClient
	{
		/// <summary>
		/// Opens the saved game with the given filename, automatically resolving
		/// conflicts according to the strategy given.  This allows callers to
		/// provide very simple resolution strategies without having to provide
		/// complex logic.  If conflicts occur and the resolution is not simple,
		/// use
		/// <see cref="OpenWithManualConflictResolution"/>.
		/// </summary>
		/// <param name="filename">Filename of the saved game.</param>
		/// <param name="source">Source which reflects the data retrieval source.
		/// </param>
		/// <param name="resolutionStrategy">The resolution strategy to use if conflicts
		/// occur.</param>
		/// <param name="callback">The callback to report status.</param>
		void OpenWithAutomaticConflictResolution(string filename, DataSource source,
			ConflictResolutionStrategy resolutionStrategy, Action<SavedGameRequestStatus,
			ISavedGameMetadata> callback);

		/// <summary>
		/// Opens the saved game with the given filename, specifying a callback to
		/// hand conflicts yourself.  You can optionally ask the implementation to
		/// pre-fetch the file data in case it is ready when you get the conflict
		/// notification.  This can save a second roundtrip to the server.
		///
		/// If conflicts were encountered, the conflictCallback will be invoked with
		/// the original saved game meta data and file contents (e.g. the server
		/// version), the unmerged version (e.g. the local version) and a resolver
		/// interface.  The implementation must consult the user or use some
		/// local data to determine which version is correct, then give the instance
		/// of IConflictResolver to let the implementation continue processing.
		///
		/// If conflicts were not encountered, the completed callback will be invoked
		/// with the resulting saved game meta data for the given filename.
		/// </summary>
		/// <param name="filename">The name of the file to open saved game with.</param>
		/// <param name="source">Specifies where to fetch the meta data from.</param>
		/// <param name="prefetchDataOnConflict">If <c>true</c>, the file contents
		/// will be pre-fetched in case of a conflict.  This can save time
		/// before the conflict callback is invoked.
		/// </param>
		/// <param name="conflictCallback">The conflict callback handler.</param>
		/// <param name="completedCallback">The callback used for completion status.
		/// Called when opening is complete, or if there are no conflicts when
		/// opening.</param>
		void OpenWithManualConflictResolution(string filename, DataSource source,
			bool prefetchDataOnConflict,
			ConflictCallback conflictCallback,
			Action<SavedGameRequestStatus, ISavedGameMetadata> completedCallback);

		/// <summary>
		/// Reads the binary data associated with the given saved game.  The saved
		/// game metadata object will be sent to the callback on completion.
		/// </summary>
		/// <param name="metadata">Metadata associated with the saved game.</param>
		/// <param name="completedCallback">The callback used to report completion
		/// status and the result of the request.</param>
		void ReadBinaryData(ISavedGameMetadata metadata, Action<SavedGameRequestStatus,
			byte[]> completedCallback);

		/// <summary>
		/// Shows the select UI for game selection and creation. Passing a maximum
		/// number of saved games to display filters the saved game selection to
		/// show that number of saved games.  The callback gives the caller access to
		/// the status code and the selected saved game metadata. The saved game metadata
		/// may be null even if the status indicates a saved game was selected (if the
		/// user created a new saved game).
		/// </summary>
		/// <param name="uiTitle">UI title the game should display.</param>
		/// <param name="maxDisplayedSavedGames">Max saved games displayed.</param>
		/// <param name="showCreateSaveUI">If <c>true</c> show create save user interface.</param>
		/// <param name="showDeleteSaveUI">If <c>true</c> show delete save user interface.</param>
		/// <param name="callback">Callback.</param>
		void ShowSelectSavedGameUI(string uiTitle,
			uint maxDisplayedSavedGames,
			bool showCreateSaveUI,
			bool showDeleteSaveUI,
			Action<SelectUIStatus, ISavedGameMetadata> callback);

		/// <summary>
		/// Commits the updates.
		/// </summary>
		/// <param name="metadata">The metadata to update.</param>
		/// <param name="updateForMetadata">A metadata update consisting of the
		/// changes to make.</param>
		/// <param name="updatedBinaryData">New binary data to associate with
		/// the saved game.</param>
		/// <param name="callback">The callback.
		/// Called when the update completes.</param>
		void CommitUpdate(ISavedGameMetadata metadata,
			SavedGameMetadataUpdate updateForMetadata,
			byte[] updatedBinaryData,
			Action<SavedGameRequestStatus, ISavedGameMetadata> callback);

		/// <summary>
		/// Fetches the saved games.
		/// </summary>
		/// <param name="source">Source.</param>
		/// <param name="callback">Callback.</param>
		void FetchAllSavedGames(DataSource source,
			Action<SavedGameRequestStatus, List<ISavedGameMetadata>> callback);

		/// <summary>
		/// Deletes the saved game associated with the specified metadata.
		/// </summary>
		/// <param name="metadata">metadata of saved game to delete.</param>
		void Delete(ISavedGameMetadata metadata);
	}
}
