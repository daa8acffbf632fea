/*
 * Collects gameplay, purchase, login and error events and forwards them to Facebook app events,
 * Google Analytics, AppsFlyer rich events and a ChilliConnect metrics queue sent through
 * RequestManager. As a singleton component it starts the SDKs on awake and initialization, follows
 * pause and resume to end, start or refresh sessions, and subscribes to event-system, IAP and log
 * callbacks while initialized. Static Add...Event methods are called from elsewhere; each builds a
 * string dictionary of story context, and helpers append the player's current ticket and gem
 * balances before dispatch. ChilliConnect events are buffered in a shared static list and sent as
 * a batch when the list reaches AddEventsBatchSize or the session ends. Defining APPSFLYER here
 * keeps the [Conditional] AppsFlyer calls; without it the compiler drops them at every call site
 * in this file.
 */
#define APPSFLYER

using UnityEngine;
using UnityEngine.Purchasing;
using System.Collections.Generic;
using System.Diagnostics;
using ChilliConnect;
using elbeRo.Debugging.Logging;
using elbeRo.EventSystems;
using elbeRo.EventSystems.Events;
using elbeRo.Singleton;
using elbeRo.Platform;
using elbeRo.Platform.Tracking;
using GarneNia.Extensions;
using GarneNia.Platform;
using GarneNia.Platform.BaaS.Requests;
using GarneNia.Platform.BaaS.Requests.Events;
using GarneNia.Platform.ChilliConnect;
using GarneNia.Platform.Data;
using GarneNia.Platform.IAP;
using GarneNia.Player;
using Facebook.Unity;
using StoryTime.StoryStateMachine;
using StoryTime.StoryStateMachine.Choices;
using StoryTime.StoryStateMachine.Nodes;
using GarneNia.StorySystem;
using GarneNia.StorySystem.Choices;

namespace GarneNia.Platform.Tracking
{
	[AddComponentMenu ("Raltarix/Platform/Tracking")]
	public class TrackingManager : MonoBehaviourSingleton<TrackingManager>
	{
		/// <summary>
		/// Buffer shared by every caller of the static Add methods. Capacity is preset to the batch
		/// size because AddChilliConnectEvent flushes exactly when that count is reached.
		/// </summary>
		private static List<MetricsEvent> metricEvents = new List<MetricsEvent> (BaaS.Requests.AddEventsRequest.AddEventsBatchSize);
		/// <summary>
		/// Set only by HandleChilliConnectSessionStartedEvent and not cleared anywhere in this
		/// class, so once a session has started, later resumes keep sending refresh requests.
		/// </summary>
		private static bool chilliConnectSessionStarted = false;

		#region Event names
		private const string EPISODE_STARTED = "EPISODESTARTED";
		private const string EPISODE_RESTARTED = "EPISODERESTARTED";
		private const string EPISODE_STOPPED = "EPISODESTOPPED";
		private const string EPISODE_COMPLETED = "EPISODECOMPLETED";
		private const string CHOICE_SELECTED = "CHOICESELECTED";
		private const string AD_WATCHED = "ADWATCHED";
		private const string PURCHASE_MADE = "PURCHASEMADE";
		private const string FIRST_PREMIUM_CHOICE_AFTER_PURCHASE = "FIRSTPREMIUMCHOICEAFTERPURCHASE";
		private const string SCREENSHOT_TAKEN = "SCREENSHOTTAKEN";
		private const string ALL_OPEN_WORLD_LOCATIONS_VISITED = "ALLOPENWORLDLOCATIONSVISITED";
		private const string NOT_ALL_OPEN_WORLD_LOCATIONS_VISITED = "NOTALLOPENWORLDLOCATIONSVISITED";
		private const string PLAYER_LOGGED_IN_USING_FACEBOOK = "PLAYERLOGGEDINUSINGFACEBOOK";
		private const string PLAYER_LOGGED_IN_USING_EMAIL = "PLAYERLOGGEDINUSINGEMAIL";
		#endregion

		#region Event keys
		private const string SeasonKey = "Season";
		private const string EpisodeKey = "Episode";
		private const string NodeNameKey = "NodeName";
		private const string ChoiceStringKey = "ChoiceString";
		private const string ChoiceTypeKey = "ChoiceType";
		private const string CurrentTicketsKey = "CurrentTickets";
		private const string CurrentGemsKey = "CurrentGems";
		private const string ProductKey = "Product";
		private const string PremiumChoiceMetadataKey = "PremiumChoiceMetadata";
		private const string AchievementIDKey = "AchievementID";
		#endregion

		/// <summary>
		/// Set after a successful purchase and cleared by AddPremiumChoicePurchasedEvent. Only the
		/// first premium choice after a purchase logs FIRST_PREMIUM_CHOICE_AFTER_PURCHASE. It lives
		/// only in memory and is not persisted.
		/// </summary>
		private static bool PurchaseJustMade { get; set; }

		#region MonoBehaviour messages

		/// <summary>
		/// FB.ActivateApp needs an initialized SDK, so when the SDK is not ready the activation and
		/// the app-activated event are deferred to the FB.Init callback.
		/// </summary>
		protected override void OnAwake ()
		{
			base.OnAwake ();

			StartAppsFlyer ();

			if (FB.IsInitialized)
			{
				FB.ActivateApp ();
				AddAppActivatedEvent ();
			}
			else
			{
				FB.Init (() =>
				{
					FB.ActivateApp ();
					AddAppActivatedEvent ();
				});
			}
		}

		/// <summary>
		/// On resume Facebook is reactivated without logging a new app-activated event. The Google
		/// Analytics session ends on pause and restarts on resume. ChilliConnect is touched only if
		/// its manager reports a started session: pausing ends it, which first flushes buffered
		/// metrics, and resuming refreshes it.
		/// </summary>
		private void OnApplicationPause (bool pauseStatus)
		{
			if (!pauseStatus)
			{
				if (FB.IsInitialized)
				{
					FB.ActivateApp ();
				}
				else
				{
					FB.Init (() =>
					{
						FB.ActivateApp ();
					});
				}
			}

			if (pauseStatus)
			{
				EndGoogleAnalyticsSession ();
			}
			else
			{
				StartGoogleAnalyticsSession ();
			}

			if (ChilliConnectManager.SessionStarted)
			{
				if (pauseStatus)
				{
					EndChilliConnectSession ();
				}
				else
				{
					RefreshChilliConnectSession ();
				}
			}
		}

		/// <summary>
		/// Closes any Google Analytics session still open, since no pause callback may arrive
		/// before the process exits.
		/// </summary>
		protected override void OnApplicationQuit ()
		{
			base.OnApplicationQuit ();

			if (GoogleAnalytics.IsSessionStarted)
				GoogleAnalytics.SessionEnd ();
		}
		#endregion

		#region IManager implementation
		/// <summary>
		/// The Google Analytics session starts before listeners are registered. OnShutdown undoes
		/// both steps in the reverse order.
		/// </summary>
		protected override void OnInitialized ()
		{
			base.OnInitialized ();

			StartGoogleAnalyticsSession ();

			RegisterEvents ();
		}

		protected override void OnShutdown ()
		{
			EndGoogleAnalyticsSession ();
			UnregisterEvents ();

			base.OnShutdown ();
		}
		#endregion

		#region Event handling
		/// <summary>
		/// Every subscription here must have a matching removal in UnregisterEvents, or the
		/// singleton stays referenced by the event sources after shutdown.
		/// </summary>
		private void RegisterEvents ()
		{
			EventSystem.Instance.AddListener<SessionStartedEvent> (HandleChilliConnectSessionStartedEvent);
			EventSystem.Instance.AddListener<MenuSwitchEvent> (HandleMenuSwitchEvent);
			EventSystem.Instance.AddListener<AchievementEvent> (HandleAchievementReportedEvent);
			IAPManager.Instance.OnPurchaseCompleteEvent += HandlePurchaseFinishedEvent;
			LogCallback.OnLogCallback += HandleLogCallback;
		}

		private void UnregisterEvents ()
		{
			EventSystem.Instance.RemoveListener<SessionStartedEvent> (HandleChilliConnectSessionStartedEvent);
			EventSystem.Instance.RemoveListener<MenuSwitchEvent> (HandleMenuSwitchEvent);
			EventSystem.Instance.RemoveListener<AchievementEvent> (HandleAchievementReportedEvent);
			LogCallback.OnLogCallback -= HandleLogCallback;
			IAPManager.Instance.OnPurchaseCompleteEvent -= HandlePurchaseFinishedEvent;
		}

		private void HandleMenuSwitchEvent (MenuSwitchEvent e)
		{
			// Uses Unity's object truthiness, so a null or destroyed menu is skipped instead of
			// logging a screen view without a name.
			if (e.Menu)
			{
				GoogleAnalytics.LogScreenView (e.Menu.name);
			}
		}

		private void HandleChilliConnectSessionStartedEvent (SessionStartedEvent @event)
		{
			chilliConnectSessionStarted = true;
		}

		private void HandleAchievementReportedEvent (AchievementEvent @event)
		{
			if (@event.Completed)
			{
				AddAchievementUnlockedEvent (@event.AchievementId);
			}
		}

		/// <summary>
		/// The IsSessionStarted guard lets pause/resume and OnInitialized both call this without
		/// opening a second session.
		/// </summary>
		private void StartGoogleAnalyticsSession ()
		{
			if (!GoogleAnalytics.IsSessionStarted)
			{
				GoogleAnalytics.SessionStart (RuntimePlayerSettings.Get ("googleAnalyticsId", string.Empty));
			}
		}

		private void EndGoogleAnalyticsSession ()
		{
			if (GoogleAnalytics.IsSessionStarted)
				GoogleAnalytics.SessionEnd ();
		}

		/// <summary>
		/// Only LogType.Exception is forwarded; errors, asserts and warnings are ignored.
		/// </summary>
		private void HandleLogCallback (string message, string stackTrace, LogType type)
		{
			if (type == LogType.Exception)
			{
				LogException (message, stackTrace, type);
			}
		}


		/// <summary>
		/// Keeps the report short by appending only the first stack frame. For example, a stack
		/// trace "A.B()\nC.D()" appends "\nA.B()" to the message.
		/// </summary>
		private void LogException (string message, string stackTrace, LogType type)
		{
			if (!string.IsNullOrEmpty (stackTrace))
			{
				var stackFrames = stackTrace.Split ('\n');
				if (stackFrames.Length > 0)
				{
					message += "\n" + stackFrames [0];
				}
			}
			GoogleAnalytics.LogException (message, false);
		}

		/// <summary>
		/// Failed purchases are not tracked. A success produces a Google Analytics item hit that
		/// uses the store-specific ID as both name and SKU, the Facebook/ChilliConnect/AppsFlyer
		/// purchase events, and a ChilliConnect IAP request, and then arms PurchaseJustMade.
		/// </summary>
		private void HandlePurchaseFinishedEvent (Product product, bool success)
		{
			if (success)
			{
				GoogleAnalytics.LogItemHit (product.definition.storeSpecificId, product.definition.storeSpecificId, (float)product.metadata.localizedPrice, product.transactionID, product.metadata.isoCurrencyCode);
				AddPurchaseMadeEvent (product);
				ChilliConnectAddIapEvent (product);
				PurchaseJustMade = true;
			}
		}
		#endregion


		#region AppsFlyer

		/// <summary>
		/// [Conditional] drops calls to this method unless APPSFLYER is defined where it is called.
		/// Debug logging follows the build type.
		/// </summary>
		[Conditional ("APPSFLYER")]
		private void StartAppsFlyer ()
		{
			string appsFlyerKey = RuntimePlayerSettings.Get ("appsFlyerKey", string.Empty);
			AppsFlyer.setIsDebug (UnityEngine.Debug.isDebugBuild);
			AppsFlyer.setAppID (Application.identifier);
			AppsFlyer.init (appsFlyerKey);
		}

		/// <summary>
		/// af_level carries the episode's Key rather than its display Name.
		/// </summary>
		[Conditional ("APPSFLYER")]
		private static void AddAppsFlyerLevelAchievedEvent (EpisodeMetadata episodeMetadata)
		{
			Dictionary<string, string> appsFlyerParameters = new Dictionary<string, string> ();
			appsFlyerParameters.Add ("af_level", episodeMetadata.Key);
			AddAppsFlyerCurrencyParameters (appsFlyerParameters);
			AppsFlyer.trackRichEvent ("af_level_achieved", appsFlyerParameters);
		}

		[Conditional ("APPSFLYER")]
		private static void AddAppsFlyerPurchaseMadeEvent (Product product)
		{
			Dictionary<string, string> appsFlyerParameters = new Dictionary<string, string> ();
			appsFlyerParameters.Add ("af_currency", product.metadata.isoCurrencyCode);
			// decimal.ToString uses the current culture, so the revenue string can have a comma as
			// the decimal separator, for example "4,99".
			appsFlyerParameters.Add ("af_revenue", product.metadata.localizedPrice.ToString ());
			appsFlyerParameters.Add ("af_quantity", "1");
			AddAppsFlyerCurrencyParameters (appsFlyerParameters);
			AppsFlyer.trackRichEvent ("af_purchase", appsFlyerParameters);
		}

		[Conditional ("APPSFLYER")]
		private static void AddAppsFlyerSpentCreditEvent (string premiumChoiceKey)
		{
			Dictionary<string, string> appsFlyerParameters = new Dictionary<string, string> ();
			appsFlyerParameters.Add ("af_content_id", premiumChoiceKey);
			AddAppsFlyerCurrencyParameters (appsFlyerParameters);
			AppsFlyer.trackRichEvent ("af_spent_credits", appsFlyerParameters);
		}

		[Conditional ("APPSFLYER")]
		private static void AddAppsFlyerAchievementUnlockedEvent (string achievementID)
		{
			Dictionary<string, string> appsFlyerParameters = new Dictionary<string, string> ();
			appsFlyerParameters.Add ("af_description", achievementID);
			AddAppsFlyerCurrencyParameters (appsFlyerParameters);
			AppsFlyer.trackRichEvent ("af_achievement_unlocked", appsFlyerParameters);
		}

		[Conditional ("APPSFLYER")]
		private static void AddAppsFlyerShareEvent ()
        {
			Dictionary<string, string> appsFlyerParameters = new Dictionary<string, string> ();
			AddAppsFlyerCurrencyParameters (appsFlyerParameters);
			AppsFlyer.trackRichEvent ("af_share", appsFlyerParameters);
		}

		[Conditional ("APPSFLYER")]
		private static void AddAppsFlyerLoginEvent (string platform)
		{
			Dictionary<string, string> appsFlyerParameters = new Dictionary<string, string> ();
			appsFlyerParameters.Add ("af_description", platform);
			AddAppsFlyerCurrencyParameters (appsFlyerParameters);
			AppsFlyer.trackRichEvent ("af_login", appsFlyerParameters);
		}
		#endregion

		#region ChilliConnect
		/// <summary>
		/// Maps the store-specific product ID to the catalogue item's RealMoneyPurchaseKey, and
		/// converts the decimal price to float for the request.
		/// </summary>
		private void ChilliConnectAddIapEvent (Product product)
		{
			string purchaseKey = IAPManager.Instance.GetItem (product.definition.storeSpecificId).RealMoneyPurchaseKey;
			RequestManager.SendRequest (new BaaS.Requests.AddIapEventRequest (purchaseKey, decimal.ToSingle (product.metadata.localizedPrice), product.metadata.isoCurrencyCode));
		}

		public static void EndChilliConnectSession ()
		{
			//runtime events need to be sent immediately since user may terminate the process
			if (metricEvents.Count > 0)
			{
				SendMetricEvents ();
			}

			// Sent after the flush above, so the buffered events are queued before the end-session
			// request.
			RequestManager.SendRequest (new EndSessionRequest ());
		}

		public static void RefreshChilliConnectSession ()
		{
			if (chilliConnectSessionStarted)
			{
				RequestManager.SendRequest (new RefreshSessionRequest ());
			}
		}

		/// <summary>
		/// Adds the ticket and gem balances to the caller's own dictionary unless those keys are
		/// already present; the ContainsKey checks avoid a duplicate-key exception. The timestamp
		/// is local DateTime.Now. With a batch size of N, the Nth queued event triggers the send
		/// and empties the buffer. parameters must not be null.
		/// </summary>
		public static void AddChilliConnectEvent (string type, IDictionary<string, string> parameters)
		{
			if (!parameters.ContainsKey (CurrentTicketsKey))
			{
				parameters.Add (CurrentTicketsKey, LocalPlayer.Instance.Record.Tickets.ToCredits ());
			}

			if (!parameters.ContainsKey (CurrentGemsKey))
			{
				parameters.Add (CurrentGemsKey, LocalPlayer.Instance.Record.Gems.ToCredits ());
			}

			MetricsEventDesc eventDesc = new MetricsEventDesc (type, System.DateTime.Now);
			eventDesc.Parameters = parameters;
			metricEvents.Add (new MetricsEvent (eventDesc));

			if (metricEvents.Count == BaaS.Requests.AddEventsRequest.AddEventsBatchSize)
			{
				SendMetricEvents ();
			}
		}

		/// <summary>
		/// Clearing afterwards starts a new batch. This runs on the batch-size threshold and at
		/// session end.
		/// </summary>
		private static void SendMetricEvents ()
		{
			RequestManager.SendRequest (new BaaS.Requests.AddEventsRequest (metricEvents));
			metricEvents.Clear ();
		}
		#endregion

		#region Stored methods for triggering events

		public static void AddChoiceSelectedEvent (IChoice choice)
		{
			AddChilliConnectEvent (CHOICE_SELECTED, AccumulateChoiceTrackingData (choice));
		}

		public static void AddEpisodeStartedEvent (EpisodeMetadata episodeMetadata)
		{
			AddChilliConnectEvent (EPISODE_STARTED, AccumulateEpisodeTrackingData (episodeMetadata));
		}

		public static void AddEpisodeRestartedChilliConnectEvent (EpisodeMetadata episodeMetadata)
		{
			AddChilliConnectEvent (EPISODE_RESTARTED, AccumulateEpisodeTrackingData (episodeMetadata));
		}

		public static void AddEpisodeStoppedEvent (EpisodeMetadata episodeMetadata)
		{
			// Passing true adds the current node name, recording where the player stopped.
			AddChilliConnectEvent (EPISODE_STOPPED, AccumulateEpisodeTrackingData (episodeMetadata, true));
		}

		public static void AddEpisodeStoppedEvent (GarneNia.StorySystem.IStoryRecord storyRecord)
		{
			AddChilliConnectEvent (EPISODE_STOPPED, AccumulateEpisodeTrackingData (storyRecord, true));
		}
		/// <summary>
		/// The Facebook parameters are built from chilliParameters before AddChilliConnectEvent
		/// adds its balance keys; CreateFacebookParameters adds its own balances. When the SDK is
		/// not initialized, FB.Init is called without a callback and the event is logged right
		/// after it.
		/// </summary>
		public static void AddEpisodeCompletedEvent (EpisodeMetadata episodeMetadata)
		{
			var chilliParameters = AccumulateEpisodeTrackingData (episodeMetadata);

			// Facebook

			if (!FB.IsInitialized)
			{
				FB.Init ();
			}

			FB.LogAppEvent ("fb_mobile_level_achieved", null, CreateFacebookParameters(chilliParameters));

			AddChilliConnectEvent (EPISODE_COMPLETED, chilliParameters);
			AddAppsFlyerLevelAchievedEvent (episodeMetadata);
		}

		public static void AddAdWatchedEvent ()
		{
			AddChilliConnectEvent (AD_WATCHED, new Dictionary<string, string> ());
		}

		/// <summary>
		/// The dictionary starts empty, so Facebook receives only the balances. The same dictionary
		/// then gets its balances added by AddChilliConnectEvent.
		/// </summary>
		public static void AddPurchaseMadeEvent (Product product)
		{
			var chilliParameters = new Dictionary<string, string>();

			// Facebook

			FB.LogPurchase (
				(float)product.metadata.localizedPrice,
				product.metadata.isoCurrencyCode, 
				CreateFacebookParameters(chilliParameters));

			// Chilliconnect

			AddChilliConnectEvent (PURCHASE_MADE, chilliParameters);
			AddAppsFlyerPurchaseMadeEvent (product);
		}

		/// <summary>
		/// The AppsFlyer spent-credits event is sent for every premium choice, while the
		/// ChilliConnect event is sent only once per purchase.
		/// </summary>
		public static void AddPremiumChoicePurchasedEvent (string metadataKey)
		{
			AddAppsFlyerSpentCreditEvent (metadataKey);

			if (PurchaseJustMade)
			{
				AddChilliConnectEvent (FIRST_PREMIUM_CHOICE_AFTER_PURCHASE,
						new Dictionary<string, string> { 
					{ PremiumChoiceMetadataKey, metadataKey }
				});
				PurchaseJustMade = false;
			}
		}

		public static void AddScreenshotTakenEvent ()
		{
			AddChilliConnectEvent (SCREENSHOT_TAKEN, new Dictionary<string, string> ());
			AddAppsFlyerShareEvent ();
		}

		public static void AddAllOpenWorldLocationsVisitedEvent (GarneNia.StorySystem.IStoryRecord storyRecord)
		{
			AddChilliConnectEvent (ALL_OPEN_WORLD_LOCATIONS_VISITED, AccumulateEpisodeTrackingData (storyRecord, true));			
		}

		public static void AddNotAllOpenWorldLocationsVisitedEvent (GarneNia.StorySystem.IStoryRecord storyRecord)
		{
			AddChilliConnectEvent (NOT_ALL_OPEN_WORLD_LOCATIONS_VISITED, AccumulateEpisodeTrackingData (storyRecord, true));			
		}

		/// <summary>
		/// A Facebook login is reported to Facebook as a completed registration.
		/// </summary>
		public static void AddPlayerLoggedInUsingFacebookEvent ()
		{		
			var chilliParameters = new Dictionary<string, string>();
			
			// Facebook

			FB.LogAppEvent ("fb_mobile_complete_registration", parameters: CreateFacebookParameters (chilliParameters));

			// Chilliconnect
			
			AddChilliConnectEvent (PLAYER_LOGGED_IN_USING_FACEBOOK, chilliParameters);
			AddAppsFlyerLoginEvent ("FacebookLogin");
		}

		public static void AddPlayerLoggedInUsingEmailEvent ()
		{
			AddChilliConnectEvent (PLAYER_LOGGED_IN_USING_EMAIL, new Dictionary<string, string> ());
			AddAppsFlyerLoginEvent ("EmailLogin");
		}

		public static void AddAppActivatedEvent ()
		{
			FB.LogAppEvent ("fb_mobile_activate_app");
		}
		
		/// <summary>
		/// Achievements go only to Facebook and AppsFlyer; no ChilliConnect event is queued.
		/// </summary>
		public static void AddAchievementUnlockedEvent (string achievementID)
		{
			FB.LogAppEvent ("fb_mobile_achievement_unlocked", parameters: CreateFacebookParameters(new Dictionary<string, string> { { AchievementIDKey, achievementID } }));
			AddAppsFlyerAchievementUnlockedEvent (achievementID);
		}
		#endregion

		#region Helper methods

		/// <summary>
		/// The season falls back to "No_Season_Found" when no season is found. The choice string is
		/// the text for a TextChoice, the image asset name for an ImageChoice with an image, and
		/// otherwise the choice's UniqueName.
		/// </summary>
		private static Dictionary<string, string> AccumulateChoiceTrackingData (IChoice choice)
		{
			string seasonName = "No_Season_Found";
			ISeason season;
			if (StoryDatabase.TryGetSeason (choice.Controller as IStoryController, out season))
			{
				seasonName = season.SeasonName;
			}
			string episodeName = choice.Controller.Name;
			StoryNode node = choice.Parent as StoryNode;
			string nodeName = node.UniqueName;
			string choiceText = choice.UniqueName;

			TextChoice textChoice = choice as TextChoice;
			ImageChoice imageChoice = choice as ImageChoice;
			
			if (textChoice != null)
			{
				choiceText = textChoice.Text;
			}
			else if (imageChoice != null && imageChoice.Image != null)
			{
				choiceText = imageChoice.Image.name;
			}

			bool isPremiumChoice = choice is IPremiumChoice;
			
			return new Dictionary<string, string>
			{ 
				{ SeasonKey, seasonName },
				{ EpisodeKey, episodeName },
				{ ChoiceStringKey, choiceText },
				{ ChoiceTypeKey, isPremiumChoice ? "Premium" : "Non-Premium" }
			};
		}

		/// <summary>
		/// NodeName is added only when requested and when both the player's episode record and its
		/// runtime exist. It holds the unique name of the node in the runtime's current state.
		/// </summary>
		private static Dictionary<string, string> AccumulateEpisodeTrackingData (EpisodeMetadata episode, bool includeNodeName = false)
		{
			string season = episode.ParentStory.Name;
			string episodeName = episode.Name;

			Dictionary<string, string> parameters = new Dictionary<string, string>
			{ 
				{ SeasonKey, season },
				{ EpisodeKey, episodeName }
			};

			if (includeNodeName)
			{
				GarneNia.StorySystem.StoryRecord record = episode.PlayerEpisodeRecord;
				if (record != null)
				{
					if (record.Runtime != null)
					{
						parameters.Add (NodeNameKey, record.Runtime.GetCurrentStateRuntimeInfo ().node.UniqueName);
					}
				}
			}

			return parameters;
		}

		/// <summary>
		/// Unlike the choice helper, a season that cannot be found here becomes an empty string,
		/// because GetSeasonName returns string.Empty.
		/// </summary>
		private static Dictionary<string, string> AccumulateEpisodeTrackingData (GarneNia.StorySystem.IStoryRecord episode, bool includeNodeName = false)
		{
			string season = GetSeasonName (episode.StoryController);
			string episodeName = episode.StoryController.Name;

			Dictionary<string, string> parameters = new Dictionary<string, string>
			{ 
				{ SeasonKey, season },
				{ EpisodeKey, episodeName }
			};

			if (includeNodeName)
			{
				if (episode.Runtime != null)
				{
					parameters.Add (NodeNameKey, episode.Runtime.GetCurrentStateRuntimeInfo ().node.UniqueName);
				}
			}

			return parameters;
		}

		private static string GetSeasonName (IStoryController controller)
		{
			ISeason season;
			if (StoryDatabase.TryGetSeason (controller, out season))
			{
				return season.SeasonName;
			}
			return string.Empty;
		}

		/// <summary>
		/// Copies the string values into an object-valued dictionary, as the Facebook logging calls
		/// require, and then adds the balances only if the caller did not supply them.
		/// </summary>
		private static Dictionary<string, object> CreateFacebookParameters (Dictionary<string, string> chilliParameters)
		{
			var facebookParameters = new Dictionary<string, object>();
			
			foreach (KeyValuePair<string, string> entry in chilliParameters)
				facebookParameters.Add (entry.Key, entry.Value);

			if (!facebookParameters.ContainsKey (CurrentTicketsKey))
			{
				facebookParameters.Add (CurrentTicketsKey, LocalPlayer.Instance.Record.Tickets.ToCredits ());
			}

			if (!facebookParameters.ContainsKey (CurrentGemsKey))
			{
				facebookParameters.Add (CurrentGemsKey, LocalPlayer.Instance.Record.Gems.ToCredits ());
			}

			return facebookParameters;
		}

		/// <summary>
		/// af_param_1 carries the ticket balance and af_param_2 the gem balance. Existing values
		/// are left untouched.
		/// </summary>
		private static void AddAppsFlyerCurrencyParameters (Dictionary<string, string> appsFlyerParameters)
		{
			if (!appsFlyerParameters.ContainsKey ("af_param_1"))
			{
				appsFlyerParameters.Add ("af_param_1", LocalPlayer.Instance.Record.Tickets.ToCredits ());
			}

			if (!appsFlyerParameters.ContainsKey ("af_param_2"))
			{
				appsFlyerParameters.Add ("af_param_2", LocalPlayer.Instance.Record.Gems.ToCredits ());
			}
		}

		#endregion
	}
}
