// Stand-in of the Firebase SDK (not Firebase): a push message, its sender and data.
namespace Firebase.Messaging
{
	using System.Collections.Generic;

	public sealed class FirebaseMessage
	{
	}
}
