/*
 * Debug panel listing every episode of every story in the economy metadata. Each episode gets
 * buttons to finish, unlock, lock, reset or start it. Nothing is drawn until the local player is
 * initialized. The episode list is built on the first draw after that and cached in a field, so
 * metadata that changes later is not picked up by this instance. The scroll offset is stored
 * between passes.
 */
using System.Collections.Generic;
using GarneNia.Platform;
using GarneNia.Platform.BaaS.Requests;
using GarneNia.Platform.Data;
using GarneNia.Player;
using GarneNia.StorySystem;
using GarneNia.UI.Dialogs;
using elbeRo.Debugging.Console;
using UnityEngine;
using elbeRo.Singleton;
using elbeRo.StateMachine.Parameters;
using elbeRo.UI.Window;

namespace GarneNia.Debugging
{
	public class StoryConsole : AbstractConsole 
	{
	    /// <summary>
	    /// Stays null until the first GUI pass with an initialized player, then holds all episodes
	    /// in story order.
	    /// </summary>
	    private List<EpisodeMetadata> episodes;
	    private Vector2 storiesScrollPosition;

		public override string Name
		{
			get { return "Stories"; }
		}

        public StoryConsole() : base()
        {
        }

		public override void OnGUI()
		{
            // Returns before opening any scope, so not even the scroll view appears while the
            // player is loading.
            if (LocalPlayer.Instance.IsInitialized == false)
            {
                return;
            }

            using (var scope = new GUILayout.ScrollViewScope(storiesScrollPosition))
            {
                // Copies the offset the scope computed from user input, so scrolling persists
                // across passes.
                storiesScrollPosition = scope.scrollPosition;
                
                using (new GUILayout.VerticalScope())
                {
                    // Building the list only once avoids re-querying metadata every frame.
                    if (episodes == null)
                    {
                        episodes = new List<EpisodeMetadata>();

                        foreach (var storyMetadata in EconomySettings.Instance.GetAllMetadata<StoryMetadata>())
                        {
                            episodes.AddRange(storyMetadata.EpisodeMetadata);
                        }
                    }

                    foreach (var episode in episodes)
                    {
                        DrawStoryGUI(episode);
                    }
                }
            }
		}

        private void DrawStoryGUI(EpisodeMetadata episode)
        {
            using (new GUILayout.VerticalScope(GUI.skin.box))
            {
                // Resets the GUI tint around the title so a colour set elsewhere does not carry
                // into this box.
                GUI.color = Color.white;
                GUILayout.Label(episode.Title);
                GUI.color = Color.white;

                if (GUILayout.Button("Finish"))
                {
                    LocalPlayer.Instance.FinishEpisode(episode);
                }

                if (GUILayout.Button("Unlock"))
                {
                    LocalPlayer.Instance.UnlockEpisode(episode);
                }

                if (GUILayout.Button("Lock"))
                {
                    LockStory(episode);
                }

                // Reset does nothing when the episode has no player record yet.
                if (GUILayout.Button("Reset"))
                {
                    var playerRecord = episode.PlayerEpisodeRecord;
                    if (playerRecord != null)
                    {
                        playerRecord.Reset();
                    }
                }

                if (GUILayout.Button("Start"))
                {
                    StartStory(episode);
                }
            }
        }

        /// <summary>
        /// Hides StoryHub before showing the loading dialog for the chosen episode.
        /// </summary>
        private void StartStory(EpisodeMetadata episode)
        {
            MenuManager.Instance.DeactivateMenu("StoryHub");
            LoadingDialog.Instance.Show(episode);
        }

        /// <summary>
        /// Looks up the episode's inventory item by key and sends a lock request only when one
        /// exists.
        /// </summary>
        private void LockStory(EpisodeMetadata episode)
        {
            var item = EconomySettings.Instance.GetPlayerInventoryItem<EpisodePlayerInventoryItem>(episode.ItemKey);
            if (item != null)
            {
                RequestManager.SendRequest(new LockEpisodeRequest(LocalPlayer.Instance, item));
            }
        }
	}
}
