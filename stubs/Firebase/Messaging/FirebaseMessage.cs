// Stand-in of the Firebase SDK (not Firebase): a push message, its sender and data.
namespace Firebase.Messaging
{
	using System.Collections.Generic;

	public sealed class FirebaseMessage
	{
		public string From { get; set; }

		public IDictionary<string, string> Data { get; set; } = new Dictionary<string, string>();
	}
}
