// Stand-in of the Google Play Games plug-in (not Play Games): sign-in answers success for the local player; achievement progress is kept in memory; sign out.
namespace GooglePlayGames
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using GooglePlayGames.BasicApi;
	using UnityEngine.SocialPlatforms;

	public class PlayGamesPlatform
	{
		private static PlayGamesPlatform instance;
		private readonly Dictionary<string, PlayGamesAchievement> achievements = new Dictionary<string, PlayGamesAchievement>();
		private bool authenticated;

		private PlayGamesPlatform()
		{
		}

		/// <summary>Made by Activate, or by the first read.</summary>
		public static PlayGamesPlatform Instance
		{
			get { return PlayGamesPlatform.instance ?? (PlayGamesPlatform.instance = new PlayGamesPlatform()); }
		}

		/// <summary>The configuration changes nothing here.</summary>
		public static void InitializeInstance(PlayGamesClientConfiguration configuration)
		{
		}

		public static PlayGamesPlatform Activate()
		{
			return PlayGamesPlatform.Instance;
		}

		/// <summary>The local player signs in: the callback gets true.</summary>
		public void Authenticate(Action<bool> callback)
		{
			this.authenticated = true;
			if (callback != null)
				callback(true);
		}

		public bool IsAuthenticated()
		{
			return this.authenticated;
		}

		/// <summary>Keeps the progress (0 to 100) of the achievement; the callback gets false when nobody is signed in.</summary>
		public void ReportProgress(string achievementID, double progress, Action<bool> callback)
		{
			if (this.authenticated)
			{
				PlayGamesAchievement achievement;
				if (!this.achievements.TryGetValue(achievementID, out achievement))
					this.achievements[achievementID] = achievement = new PlayGamesAchievement { id = achievementID };
				achievement.percentCompleted = Math.Max(achievement.percentCompleted, Math.Min(progress, 100.0));
			}

			if (callback != null)
				callback(this.authenticated);
		}

		/// <summary>The achievements with progress reported.</summary>
		public void LoadAchievements(Action<IAchievement[]> callback)
		{
			callback(this.achievements.Values.Cast<IAchievement>().ToArray());
		}

		public void SignOut()
		{
			this.authenticated = false;
		}
	}
}
