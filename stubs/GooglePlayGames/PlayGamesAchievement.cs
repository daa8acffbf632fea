// Stand-in of the Google Play Games plug-in (not Play Games): an achievement with the progress reported for it.
namespace GooglePlayGames
{
	using UnityEngine.SocialPlatforms;

	public class PlayGamesAchievement : IAchievement
	{
		public string id { get; set; }

		public double percentCompleted { get; set; }

		public bool completed { get { return this.percentCompleted >= 100.0; } }
	}
}
