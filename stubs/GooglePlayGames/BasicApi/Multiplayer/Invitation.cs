// Stand-in of the Google Play Games plug-in (not Play Games): an invitation to a multiplayer match.
namespace GooglePlayGames.BasicApi.Multiplayer
{
	public class Invitation
	{
	}
}
