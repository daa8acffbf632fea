/*
 * Draws a scrollable debug panel that lists each achievement from the AchievementsManager
 * singleton. Each row shows the achievement's progress against its target and has buttons that
 * force it fully on or back to zero. The host console calls OnGUI on each IMGUI pass, and the
 * scroll position field carries the view offset from one pass to the next. When no manager
 * instance exists, only an empty scroll view is drawn.
 */
using GarneNia.Platform.Social;
using GarneNia.Player;
using elbeRo.Debugging.Console;
using elbeRo.Extensions;
using elbeRo.Localization;
using elbeRo.Platform;
using elbeRo.Singleton;
using elbeRo.StateMachine.Parameters;
using elbeRo.UI.Window;
using UnityEngine;

namespace GarneNia.Debugging
{
	public class AchievementsConsole : AbstractConsole 
	{
	    /// <summary>
	    /// BeginScrollView returns the offset after user input, so it must be stored back here or
	    /// the view would snap to the top every pass.
	    /// </summary>
	    private Vector2 achievementsScrollPosition;

		public override string Name
		{
			get { return "Achievements"; }
		}

        public AchievementsConsole() : base()
        {
        }

        public override void OnGUI()
        {
            achievementsScrollPosition = GUILayout.BeginScrollView(achievementsScrollPosition);

            // Unity's implicit bool check on the instance skips the list while the manager is
            // missing or destroyed.
            if (AchievementsManager.Instance)
            {
                var achievements = AchievementsManager.Instance.Achievements;
                int count = achievements.Length;

                for (int i = 0; i < count; i++)
                {
                    // Each element is cast to AchievementSettings; an element of another type
                    // makes the cast throw and aborts the rest of this pass.
                    var achievement = (AchievementSettings)achievements[i];

                    GUILayout.BeginHorizontal(GUI.skin.box);
                    GUILayout.Label(achievement.Title);
                    GUILayout.FlexibleSpace();
                    // Shows progress as, for example, "3/10" for progress 3 of target 10, with at
                    // least 100 pixels reserved so the buttons stay aligned.
                    GUILayout.Label(achievement.Progress + "/" + achievement.TargetValue, GUILayout.MinWidth(100));
                    if (GUILayout.Button("Unlock"))
                    {
                        // Unlock reports 100 and Lock below reports 0 for the same id, both with
                        // the final flag set to true.
                        AchievementsManager.Instance.ReportAchievement(achievement.AchievementsId, 100f, true);
                    }
                    if (GUILayout.Button("Lock"))
                    {
                        AchievementsManager.Instance.ReportAchievement(achievement.AchievementsId, 0, true);
                    }
                    GUILayout.EndHorizontal();
                }
            }

            GUILayout.EndScrollView();
        }
	}
}
