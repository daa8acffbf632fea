// Stand-in of the Firebase SDK (not Firebase): a push message (the game reads nothing of it).
namespace Firebase.Messaging
{
	public sealed class FirebaseMessage
	{
	}
}
