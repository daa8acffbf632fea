/*
 * One achievement: ids for lookup and reporting, a title and description, a settable float
 * progress, a settable pending-report flag and a Reset.
 */
namespace elbeRo.Platform.Social.Achievements
{
	public interface IAchievement
	{
		string AchievementsId
		{
			get;
		}
		string AchievementsReportId
		{
			get;
		}
		bool IsReportPending
		{
			get;
			set;
		}
		float Progress
		{
			get;
			set;
		}
		string Title
		{
			get;
		}
		string Description
		{
			get;
		}
		void Reset();
	}
}
