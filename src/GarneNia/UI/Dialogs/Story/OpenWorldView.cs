/*
 * Shows the open-world map for an OpenWorldNode. Initialize pauses the story runtime, binds each
 * scene location that matches a configuration on the current node, counts visits, and decides
 * whether the exit button appears and which one-time prompt to show. The player leaves through
 * node.Exit, either from the exit button or from the all-visited prompt, and both routes send a
 * tracking event first. Hide and the close button run Cleanup, which resets every location so the
 * next Initialize starts from a clean state.
 */
using elbeRo.AssetVerifier.Attributes;
using GarneNia.Platform.Tracking;
using GarneNia.StorySystem.Nodes;
using GarneNia.UI.OpenWorld;
using elbeRo.Singleton;
using elbeRo.UI.UGUI;
using StoryTime.StoryStateMachine;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace GarneNia.UI.Dialogs.Story
{
	[AddComponentMenu("Larkspur/UI/Dialogs/UI: Open World View")]
	public class OpenWorldView : AbstractStoryView<OpenWorldView>
	{
		[SerializeField]
		private List<OpenWorldLocation> locations = new List<OpenWorldLocation>();

		[SerializeField]
		[VerifyNotNull]
		[Header("Open World")]
		private GameObject exitButton;

		[SerializeField]
		[VerifyNotNull]
		[Tooltip("The settings file we will use to store data about this open world.")]
		private OpenWorldSettings settings;

		public List<OpenWorldLocation> Locations
		{
			get
			{
				return locations;
			}
		}

		public bool HasVisitedAllLocations
		{
			get;
			private set;
		}

		/// <summary>
		/// Falls back to a fresh settings instance when none is assigned, then loads the persisted
		/// first-time flags.
		/// </summary>
		protected override void OnAwake()
		{
			base.OnAwake();
			UGUIEventListener.Get(exitButton).onPointerClick += HandleExitButtonClick;

			if (settings == null)
			{
				settings = ScriptableObject.CreateInstance<OpenWorldSettings>();
			}

			settings.Load();
		}

		/// <summary>
		/// Leaving before every location is visited asks for confirmation. Stay does nothing, and
		/// Continue tracks the partial visit and then exits.
		/// </summary>
		private void HandleExitButtonClick(GameObject button)
		{
			OpenWorldNode node = Runtime.State as OpenWorldNode;

			if (!HasVisitedAllLocations)
			{
				OpenWorldMessageUtility.ShowConfirmExitWorldMessageBox(() =>
				{
					TrackingManager.AddNotAllOpenWorldLocationsVisitedEvent((GarneNia.StorySystem.IStoryRecord)(Runtime as StoryRuntime).Record);
					node.Exit();
				});
			}
			else
			{
				TrackingManager.AddAllOpenWorldLocationsVisitedEvent((GarneNia.StorySystem.IStoryRecord)(Runtime as StoryRuntime).Record);
				node.Exit();
			}
		}

		public override void Show(IStoryRuntime storyRuntime, Action onOpened = null)
		{
			base.Show(storyRuntime, onOpened);
			ManualShopButtonControl = true;
			ShowShopButtons();
		}

		/// <summary>
		/// Cleanup runs before the base hide. The shutter mask is shown and then hidden again once
		/// its show completes.
		/// </summary>
		public override bool Hide(Action onComplete = null)
		{
			Cleanup();
			HideShopButtons();
			ManualShopButtonControl = false;
			MonoBehaviourSingleton<ShutterMask>.Instance.Show(() =>
			{
				MonoBehaviourSingleton<ShutterMask>.Instance.Hide(null);
			});

			return base.Hide(onComplete);
		}

		protected override void HandleCloseButtonClickedEvent(GameObject go)
		{
			Cleanup();
			base.HandleCloseButtonClickedEvent(go);
		}

		public void Initialize()
		{
			if (!Runtime.IsPaused)
			{
				Runtime.Pause();
			}

			if (locations == null)
			{
				return;
			}

			OpenWorldNode node = Runtime.State as OpenWorldNode;

			// LocationName -> LocationConfiguration
			Dictionary<string, OpenWorldLocationConfiguration> locationDictionary = new Dictionary<string, OpenWorldLocationConfiguration>();
			// Keyed by location name; when two configurations share a name, the first one is kept.
			foreach (OpenWorldLocationConfiguration configuration in node.LocationConfigurations)
			{
				if (!locationDictionary.ContainsKey(configuration.LocationName))
				{
					locationDictionary.Add(configuration.LocationName, configuration);
				}
			}

			int visitedLocationCounter = 0;
			int requiredVisitedLocationCounter = 0;
			// Scene locations without a matching configuration stay unbound and are not counted.
			// OpenWorldNode is set before Initialize because Initialize reads the node's record.
			for (int i = 0; i < locations.Count; i++)
			{
				OpenWorldLocation location = locations[i];
				// Instead of figure out which locations are present in that character group, cross-reference with location names!
				if (locationDictionary.ContainsKey(location.LocationName))
				{
					location.OpenWorldNode = node;
					location.Initialize(locationDictionary[location.LocationName]);
					visitedLocationCounter = location.IsVisited ? ++visitedLocationCounter : visitedLocationCounter;
					requiredVisitedLocationCounter = location.IsVisited && location.IsRequired ? ++requiredVisitedLocationCounter : requiredVisitedLocationCounter;
				}
			}

			// Example: three configurations, one of them required, all present in the scene. With
			// two visited, including the required one, requiredVisited is true and the exit button
			// shows, but HasVisitedAllLocations is false. A configuration with no scene location
			// keeps the visit count below the dictionary size.
			HasVisitedAllLocations = visitedLocationCounter == locationDictionary.Count;
			bool requiredVisited = requiredVisitedLocationCounter == locationDictionary.Where(x => x.Value.IsRequired).Count();

			exitButton.SetActive(requiredVisited);

			// Shows at most one prompt per call, in priority order: first visit, then the first
			// time the exit unlocks, then all locations visited. The first two flags are cleared,
			// so those prompts appear only once.
			if (settings.FirstTimeVisited)
			{
				OpenWorldMessageUtility.ShowFirstTimeVisitingWorldMessageBox(settings.FirstTimeMessageBoxTitle, settings.FirstTimeMessageBoxContent);
				settings.FirstTimeVisited = false;
			}
			else if (requiredVisited && settings.FirstTimeExitAvailable)
			{
				OpenWorldMessageUtility.ShowFirstTimeCanExitWorldMessageBox(settings.ExitMessageBoxTitle, settings.ExitMessageBoxContent);
				settings.FirstTimeExitAvailable = false;
			}
			else if (HasVisitedAllLocations)
			{
				OpenWorldMessageUtility.ShowAllWorldLocationsVisitedMessageBox(() =>
				{
					TrackingManager.AddAllOpenWorldLocationsVisitedEvent((GarneNia.StorySystem.IStoryRecord)(Runtime as StoryRuntime).Record);
					OpenWorldNode openWorldNode = Runtime.State as OpenWorldNode;
					openWorldNode.Exit();
				});
			}
		}

		private void Cleanup()
		{
			exitButton.SetActive(false);
			foreach (OpenWorldLocation location in Locations)
			{
				location.ResetLocation();
			}
			HasVisitedAllLocations = false;
		}
	}
}
