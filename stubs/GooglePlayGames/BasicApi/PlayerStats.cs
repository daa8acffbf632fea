// Stand-in of the Google Play Games plug-in (not Play Games): the player's play statistics.
namespace GooglePlayGames.BasicApi
{
	public class PlayerStats
	{
	}
}
