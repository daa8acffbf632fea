// Stand-in of the Google Play Games plug-in (not Play Games): sign-in answers success for the local player; achievement progress and scores are kept in memory; the screens shown are kept and logged; sign out.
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
		private readonly Dictionary<string, long> scores = new Dictionary<string, long>();
		private bool authenticated;

		private PlayGamesPlatform()
		{
		}

		/// <summary>Made by Activate, or by the first read.</summary>
		public static PlayGamesPlatform Instance
		{
			get { return PlayGamesPlatform.instance ?? (PlayGamesPlatform.instance = new PlayGamesPlatform()); }
		}

		/// <summary>The screens shown ("achievements", "leaderboards"), oldest first.</summary>
		public List<string> Shown { get; } = new List<string>();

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

		/// <summary>Keeps the best score of each leaderboard; the callback gets false when nobody is signed in.</summary>
		public void ReportScore(long score, string board, Action<bool> callback)
		{
			if (this.authenticated)
			{
				long best;
				this.scores[board] = this.scores.TryGetValue(board, out best) ? Math.Max(best, score) : score;
			}

			if (callback != null)
				callback(this.authenticated);
		}

		/// <summary>The achievements screen, listing the progress kept.</summary>
		public void ShowAchievementsUI()
		{
			this.Shown.Add("achievements");
			UnityEngine.Debug.Log("Play Games: achievements shown: " + string.Join(", ", this.achievements.Values.Select(a => a.id + " " + a.percentCompleted + "%")));
		}

		/// <summary>The leaderboards screen, listing the best scores kept.</summary>
		public void ShowLeaderboardUI()
		{
			this.Shown.Add("leaderboards");
			UnityEngine.Debug.Log("Play Games: leaderboards shown: " + string.Join(", ", this.scores.Select(s => s.Key + " " + s.Value)));
		}

		public void SignOut()
		{
			this.authenticated = false;
		}
	}
}
