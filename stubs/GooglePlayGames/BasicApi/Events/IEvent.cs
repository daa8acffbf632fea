// Stand-in of the Google Play Games plug-in (not Play Games): an event counted by the Play services.
namespace GooglePlayGames.BasicApi.Events
{
	public interface IEvent
	{
	}
}
