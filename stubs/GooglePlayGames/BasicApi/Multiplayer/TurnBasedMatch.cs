// Stand-in of the Google Play Games plug-in (not Play Games): a turn-based match.
namespace GooglePlayGames.BasicApi.Multiplayer
{
	public class TurnBasedMatch
	{
	}
}
