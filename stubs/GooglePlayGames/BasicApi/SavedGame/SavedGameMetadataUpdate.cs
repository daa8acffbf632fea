// Stand-in of the Google Play Games plug-in (not Play Games): a change to a saved game's description.
namespace GooglePlayGames.BasicApi.SavedGame
{
	public struct SavedGameMetadataUpdate
	{
	}
}
