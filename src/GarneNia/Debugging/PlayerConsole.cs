/*
 * Debug panel for the local player. On every pass OnGUI draws, in a fixed order, a language
 * picker, save and reload buttons, gem and ticket adjusters, and a profanity check of the player's
 * name. The reload buttons start coroutines that shut the player down, hide the StoryHub menu,
 * reload the player, wait until it reports initialized, and then show the menu again. Reset Game
 * clears the local record and the server data, then sends lock requests for every story after the
 * first two.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using GarneNia.Platform;
using GarneNia.Platform.BaaS.Requests;
using GarneNia.Platform.Data;
using GarneNia.Platform.Ads;
using GarneNia.Player;
using GarneNia.StorySystem;
using GarneNia.UI.Dialogs;
using elbeRo.Debugging.Console;
using elbeRo.General;
using elbeRo.Localization;
using elbeRo.Platform;
using elbeRo.ProfanityFilter;
using StoryTime;
using StoryTime.StoryStateMachine;
using UnityEngine;
using elbeRo.Singleton;
using elbeRo.StateMachine.Parameters;
using elbeRo.UI.Window;
using System.IO;

namespace GarneNia.Debugging
{
	public class PlayerConsole : AbstractConsole 
	{
        /// <summary>
        /// Starts at 0, so the grid first highlights the first language whatever
        /// Localizer.CurrentLanguage is; the language changes only when the user picks another
        /// entry.
        /// </summary>
        private int languageIndex;
        private List<StoryController> stories;

        public override string Name
		{
			get => "Player";
		}

        public PlayerConsole() : base()
        {
        }

        public override void OnGUI()
        {
            DrawLanguageConsole();
            DrawPlayerPrefsConsole();
            DrawGemsConsole();            
            DrawTicketsConsole();
            DrawProfanityFilterConsole();
        }

        private void DrawLanguageConsole()
        {
            using (new GUILayout.HorizontalScope())
            {
                // Lays out the language names in three columns and returns the clicked index, or
                // the passed index when nothing was clicked.
                int index = GUILayout.SelectionGrid(languageIndex, Localizer.Languages, 3);

                // The language is assigned only on a change, so it is set once per click rather
                // than on every GUI pass.
                if (languageIndex != index)
                {
                    languageIndex = index;
                    Localizer.CurrentLanguage = Localizer.Languages[languageIndex];
                }
            }
        }

        private void DrawPlayerPrefsConsole()
        {
            // Reset Game combines the next two buttons and then locks stories, reading the player
            // record still held in memory.
            if (GUILayout.Button("Reset Game"))
            {
                PlayerPrefsManager.DeleteKey("PlayerRecord");
                RequestManager.SendRequest<DeletePlayerDataRequest>(new DeletePlayerDataRequest());
                LockStories();
            }

            if (GUILayout.Button("Delete Local Save Game"))
            {
                PlayerPrefsManager.DeleteKey("PlayerRecord");
            }

            if (GUILayout.Button("Delete Player Data"))
            {
                RequestManager.SendRequest<DeletePlayerDataRequest>(new DeletePlayerDataRequest());
            }

            if (GUILayout.Button("Load Live AssetBundles"))
            {
                elbeRo.General.Coroutine.Create(LoadLiveAssetBundles(), true);
            }

            if (GUILayout.Button("Load Development AssetBundles"))
            {
                elbeRo.General.Coroutine.Create(LoadDevelopmentAssetBundles(), true);
            }
        }

        /// <summary>
        /// Both AssetBundle coroutines currently just run LoadPlayer.
        /// </summary>
        IEnumerator LoadLiveAssetBundles()
        {
            yield return LoadPlayer();
        }

        IEnumerator LoadDevelopmentAssetBundles()
        {
            yield return LoadPlayer();
        }

        /// <summary>
        /// The order matters: the menu is hidden before Load so it is reopened only after the
        /// reloaded player reports initialized.
        /// </summary>
        IEnumerator LoadPlayer()
        {
            LocalPlayer.Instance.Shutdown();
            MenuManager.Instance.DeactivateMenuImmediately("StoryHub");
            LocalPlayer.Instance.Load();

            // Polls once per frame; if the player never initializes, the coroutine keeps waiting
            // and StoryHub stays hidden.
            while (!LocalPlayer.Instance.IsInitialized)
            {
                yield return null;
            }

            MenuManager.Instance.ActivateMenu("StoryHub");
        }

        private void LockStories()
        {
            GarneNia.StorySystem.StoryRecord[] stories = LocalPlayer.Instance.Record.Stories.ToArray();

            // Starting at index 2 leaves the first two stories alone. For example, 5 stories give
            // lock requests for indices 2, 3 and 4, and 2 or fewer stories give none.
            for (int i = 2; i < stories.Length; ++i)
            {
                var storyRecord = stories[i];

                LockStory(storyRecord);
            }
        }

        /// <summary>
        /// Finds the episode's item key through the story's extension behaviour, then sends a lock
        /// request only when the economy settings know a matching inventory item.
        /// </summary>
        private void LockStory(GarneNia.StorySystem.IStoryRecord storyRecord)
        {
            var episode = storyRecord.StoryController.GetBehaviour<RaltarixStoryExtension>();
            var item = EconomySettings.Instance.GetPlayerInventoryItem<EpisodePlayerInventoryItem>(episode.ItemKey);
            if (item != null)
            {
                RequestManager.SendRequest(new LockEpisodeRequest(LocalPlayer.Instance, item));
            }
        }

        private void DrawProfanityFilterConsole()
        {
            // The name is checked again on every GUI pass, so the label follows renames
            // immediately.
            bool containsProfanity = ProfanityFilter.ContainsProfanity(LocalPlayer.Instance.Name);

            GUILayout.Label("ProfanityFilter: Your name \"" + LocalPlayer.Instance.Name + "\" is " + (containsProfanity ? "not allowed." : "allowed"));
        }
        
		/// <summary>
		/// Two rows of buttons, adding and then removing gems in steps of 10 or 1.
		/// </summary>
		private void DrawGemsConsole()
		{
			using (new GUILayout.VerticalScope())
            {
                using (new GUILayout.HorizontalScope())
                {
                    if (GUILayout.Button("+ 10 Gems"))
                    {
                        LocalPlayer.Instance.AddGems(10);
                    }

                    if (GUILayout.Button("+ 1 Gem"))
                    {
                        LocalPlayer.Instance.AddGems(1);
                    }
                }

                using (new GUILayout.HorizontalScope())
                {

                    if (GUILayout.Button("- 10 Gems"))
                    {
                        LocalPlayer.Instance.RemoveGems(10);
                    }

                    if (GUILayout.Button("- 1 Gem"))
                    {
                        LocalPlayer.Instance.RemoveGems(1);
                    }
                }
            }
        }

        /// <summary>
        /// Same layout as the gem controls, applied to tickets.
        /// </summary>
        private void DrawTicketsConsole()
		{
			using (new GUILayout.VerticalScope())
            {
                using (new GUILayout.HorizontalScope())
                {
                    if (GUILayout.Button("+ 10 Ticket"))
                    {
                        LocalPlayer.Instance.AddTickets(10);
                    }

                    if (GUILayout.Button("+ 1 Ticket"))
                    {
                        LocalPlayer.Instance.AddTickets(1);
                    }
                }

                using (new GUILayout.HorizontalScope())
                {

                    if (GUILayout.Button("- 10 Ticket"))
                    {
                        LocalPlayer.Instance.RemoveTickets(10);
                    }

                    if (GUILayout.Button("- 1 Ticket"))
                    {
                        LocalPlayer.Instance.RemoveTickets(1);
                    }
                }
            }
        }
	}
}
