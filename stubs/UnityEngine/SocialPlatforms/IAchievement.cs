// Stand-in of the Unity engine (not the engine): an achievement of the platform's social service.
namespace UnityEngine.SocialPlatforms
{
	public interface IAchievement
	{
		string id { get; set; }

		double percentCompleted { get; set; }

		bool completed { get; }
	}
}
