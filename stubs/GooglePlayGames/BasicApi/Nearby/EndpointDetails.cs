// Stand-in of the Google Play Games plug-in (not Play Games): a nearby device found by discovery.
namespace GooglePlayGames.BasicApi.Nearby
{
	public struct EndpointDetails
	{
	}
}
