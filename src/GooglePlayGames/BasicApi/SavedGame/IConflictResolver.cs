namespace GooglePlayGames.BasicApi.SavedGame
{
	/// <summary>
	/// Saved games conflict resolver. An object that implements this interface
	/// is passed to the conflict callback. Callers use it to select which
	/// version is selected.
	/// </summary>
	public interface IConflictResolver
	{
		/// <summary>
		/// Chooses the metadata object to use, and sends the result to the
		/// server.
		/// </summary>
		void ChooseMetadata(ISavedGameMetadata chosenMetadata);
	}

	/// <summary>
	/// Result from a select UI request.
	/// </summary>
	public enum SelectUIStatus
	{
		/// <summary>
		/// A saved game was selected
		/// </summary>
		SavedGameSelected = 1,

		/// <summary>
		/// The user canceled the select UI interaction.
		/// </summary>
		UserClosedUI = 2,

		/// <summary>
		/// An internal error occurred while selecting a saved game.
		/// </summary>
		InternalError = -1,

		/// <summary>
		/// Selecting a saved game timed out.
		/// </summary>
		TimeoutError = -2,

		/// <summary>
		/// The user does not have access to the application.
		/// </summary>
		AuthenticationError = -3,

		/// <summary>
		/// The request failed because of invalid input.
		/// </summary>
		BadInputError = -4,
	}
}
