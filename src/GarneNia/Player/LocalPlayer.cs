/*
 * Manages the single local player: a lazily created object that reads its record from preferences,
 * logs in and syncs with the backend through a queued operation, and becomes initialized only when
 * that operation finishes. Load tears down any running state, reads the stored record and starts
 * the login, whose completion calls Initialize to wire reachability, app-activation and inventory
 * handlers. Currency changes update the base balance, send a matching backend request and save.
 * Episode calls check initialization or the ticket balance. Stop and finish swap menus behind a
 * shutter before freeing memory, and Shutdown undoes the wiring, cancels the ticket timer and
 * clears the record.
 */
namespace GarneNia.Player
{
	using GarneNia.Character;
	using GarneNia.Debugging;
	using GarneNia.Platform;
	using GarneNia.Platform.BaaS.Requests;
	using GarneNia.Platform.BaaS.Requests.Events;
	using GarneNia.Platform.ChilliConnect;
	using GarneNia.Platform.Data;
	using GarneNia.Platform.Tracking;
	using GarneNia.Platform.Notifications;
	using GarneNia.Player.Requests;
	using GarneNia.StorySystem;
	using GarneNia.UI;
	using GarneNia.UI.Dialogs;
	using elbeRo.EventSystems;
	using elbeRo.General;
	using elbeRo.Platform;
	using elbeRo.Pooling;
	using elbeRo.Serialization;
	using elbeRo.Singleton;
	using elbeRo.UI.Window;
	using StoryTime.Characters;
	using StoryTime.Player;
	using StoryTime.StoryStateMachine;
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using System.Linq;
	using UnityEngine;

	/// <summary>Represents the player of the device the app is installed on.</summary>
	public class LocalPlayer : AbstractPlayer, ISingleton
	{
		/// <summary>
		/// Backing field for Instance, set on first access and not cleared by Shutdown, so the same
		/// object is reused across Load cycles.
		/// </summary>
		private static LocalPlayer instance;

		/// <summary>
		/// Pending wait for the next ticket replenish; at most one is kept, because the replenish
		/// handler and Shutdown kill it before replacing or clearing it.
		/// </summary>
		private elbeRo.General.Coroutine ticketsReplenishCoroutine;

		private TimeTracker timeTracker;

		/// <summary>Occurs when the player is shutting down.</summary>
		public static event Action OnShutdown;

		/// <summary>Gets the singleton instance of the player.</summary>
		public static LocalPlayer Instance
		{
			get
			{
				// First access creates the player and also registers it as PlayerManager.Main, so
				// code reading that property afterwards sees this same object.
				if (instance == null)
				{
					instance = new LocalPlayer();
					PlayerManager.Main = instance;
				}

				return instance;
			}
		}
    
		/// <summary>Gets a value indicating whether the player is initialized.</summary>
		public bool IsInitialized { get; private set; }

		/// <summary>Gets a value indicating whether the player is loaded.</summary>
		public new bool IsLoaded => Record != null;
    
		/// <summary>Gets the time stamp of the replenish action.</summary>
		public DateTime ReplenishTimeStamp { get; private set; }
        
		/// <summary>Initializes the player.</summary>
		public void Initialize()
		{
			// A second call only logs a warning, so handlers are never subscribed twice; Load
			// depends on Shutdown clearing the flag before the login operation calls this again.
			if (!IsInitialized)
			{
				// The character record factory receives this player; both factories are set before
				// any handler below is subscribed.
				CharacterManager.RecordFactory = new CharacterRecordFactory(this);
				StoryRuntimeManager.RuntimeFactory = new StoryRuntimeFactory();

				// The offline check runs before subscribing, so a device that is already offline
				// gets the message even if no change event follows.
				if (Application.internetReachability == NetworkReachability.NotReachable)
				{
					ShowOfflineMessage();
				}

				DetectNetworkReachability.Instance.OnInternetReachabilityChanged += HandleInternetReachabilityChangedEvent;
				DetectNetworkReachability.Instance.OnBecameActive += HandleAppBecameActive;
				EventSystem.Instance.AddListener<InventoryReceivedEvent>(HandleInventoryReceivedEvent);

				NotificationsManager.Instance.ScheduleStaticNotifications();

				IsInitialized = true;
			}
			else
			{
				Debug.LogWarning("The player is already initialized.");
			}
		}

		/// <summary>Shuts down the player.</summary>
		public void Shutdown()
		{
			// The flag is cleared first so Initialize can run again after a later Load.
			IsInitialized = false;

			// This listener is added by LoginAndLoadAssetBundles, not by Initialize, but it is
			// removed here along with the others.
			EventSystem.Instance.RemoveListener<CurrencyReplenishedEvent>(HandleCurrencyReplenishedEvent);
			EventSystem.Instance.RemoveListener<InventoryReceivedEvent>(HandleInventoryReceivedEvent);
			DetectNetworkReachability.Instance.OnInternetReachabilityChanged -= HandleInternetReachabilityChangedEvent;
			DetectNetworkReachability.Instance.OnBecameActive -= HandleAppBecameActive;

			// Killing the pending wait keeps an old timer from sending a replenish request after
			// the player has shut down.
			if (ticketsReplenishCoroutine != null)
			{
				ticketsReplenishCoroutine.KillCoroutine();
				ticketsReplenishCoroutine = null;
			}

			if (timeTracker != null)
			{
				timeTracker.Dispose();
				timeTracker = null;
			}

			// Clearing Record makes IsLoaded false; OnShutdown fires last, so listeners see the
			// fully torn-down state.
			Record = null;

			OnShutdown?.Invoke();
		}

		/// <summary>Saves the player.</summary>
		public void Save()
		{
			// The record is written to preferences and flushed before the backend request is sent,
			// so the local copy is stored whatever the request's outcome.
			SaveRecord(Record);
			PlayerPrefsManager.Save();
			RequestManager.SendRequest<SetPlayerDataRequest>(new SetPlayerDataRequest(this));
		}

		/// <summary>Loads the player.</summary>
		public void Load()
		{
			// Reloading a running player tears it down first, so IsInitialized stays false while
			// the login runs until its finish handler calls Initialize.
			if (IsInitialized)
			{
				Shutdown();
			}

			Record = LoadRecord();
			LoginAndLoadAssetBundles();
		}

		/// <summary>Synchronizes all data.</summary>
		public IPlayerOperation SyncAllDataFromCloud(Action<IPlayerOperation> onFinished = null)
		{
			// Only performs login and then gets all player data.
			BaaSLoginOperation synchronization = new BaaSLoginOperation(this);
			// The dialog is given the operation before Start; the caller's callback is attached
			// after Start.
			SyncCloudDialog.Instance.Show(synchronization);
			synchronization.Start();

			if (onFinished != null)
			{
				synchronization.OnFinished += onFinished;
			}

			return synchronization;
		}

		private IPlayerOperation LoginAndLoadAssetBundles()
		{
			// Does a full login and fetches all asset bundles.
			IPlayerOperation synchronization = new LoginAndLoadAssetBundlesOperation(this);
			// Initialization is chained to this operation finishing, and the dialog is shown
			// before Start.
			synchronization.OnFinished += HandleAssetBundleSynchronizationFinishedEvent;
			SyncCloudDialog.Instance.Show(synchronization);
			// The replenish listener is added before Start, so replenish events raised while the
			// login runs reach the handler.
			EventSystem.Instance.AddListener<CurrencyReplenishedEvent>(HandleCurrencyReplenishedEvent);
			synchronization.Start();

			return synchronization;
		}

		private void HandleAssetBundleSynchronizationFinishedEvent(IPlayerOperation synchronization)
		{
			Initialize();
		}

		/// <summary>Synchronizes essential data.</summary>
		/// <returns>The essential data synchronization.</returns>
		public IPlayerOperation SyncEssentialDataFromCloud()
		{
			// A lighter sync used when the app becomes active. It fetches only the currency
			// balance and a ticket replenish, with no login and no dialog.
			IPlayerOperation synchronization = new CurrencyBalanceSyncOperation(this);
			synchronization.Start();

			return synchronization;
		}

		/// <summary>Loads the player record.</summary>
		/// <returns>The loaded player record.</returns>
		public static IPlayerRecord LoadRecord()
		{
			// The second argument is the record used as the default for this key: a new record
			// with a default name and the game's female player character.
			return PlayerPrefsManager.GetObject("PlayerRecord", new LocalPlayerRecord("Josie", GameSettings.Instance.PlayerFemaleCharacter));
		}

		/// <summary>Saves the player record.</summary>
		/// <param name="record">The record.</param>
		public static void SaveRecord(IPlayerRecord record)
		{
			// Uses the same key that LoadRecord reads.
			PlayerPrefsManager.SetObject("PlayerRecord", record);
		}

		/// <summary>Adds the amount of gems with the given reason.</summary>
		/// <param name="gems">The amount of gems to add.</param>
		[Obsolete("Currency balance is managed using the BaaS.")]
		public override void AddGems(int gems)
		{
			// Each currency mutator keeps the same order: change the local balance through the
			// base class, send the matching backend request, then save.
			base.AddGems(gems);
			RequestManager.SendRequest<AddCurrencyBalanceRequest>(new AddCurrencyBalanceRequest(Instance, Currency.Gems, gems));
			Save();
		}

		/// <summary>Sets the wallet gem.</summary>
		/// <param name="gems">The gems.</param>
		[Obsolete("Currency balance is managed using the BaaS.")]
		public override void SetGems(int gems)
		{
			base.SetGems(gems);
			RequestManager.SendRequest<SetCurrencyBalanceRequest>(new SetCurrencyBalanceRequest(Currency.Gems, gems));
			Save();
		}

		/// <summary>Removes the amount of gems.</summary>
		/// <param name="gems">The amount of gems to remove.</param>
		[Obsolete("Currency balance is managed using the BaaS.")]
		public override bool RemoveGems(int gems)
		{
			// When the base call returns false, nothing is sent or saved and false is passed back
			// to the caller.
			bool gemsUpdated = base.RemoveGems(gems);

			if (gemsUpdated)
			{
				RequestManager.SendRequest<RemoveCurrencyBalanceRequest>(new RemoveCurrencyBalanceRequest(this, Currency.Gems, gems));
				Save();
			}

			return gemsUpdated;
		}

		/// <summary>Adds the amount of tickets with the given reason.</summary>
		/// <param name="tickets">The amount of tickets to add.</param>
		[Obsolete("Currency balance is managed using the BaaS.")]
		public override void AddTickets(int tickets)
		{
			base.AddTickets(tickets);
			RequestManager.SendRequest<AddCurrencyBalanceRequest>(new AddCurrencyBalanceRequest(this, Currency.Tickets, tickets));
			Save();
		}

		/// <summary>Sets the wallet ticket.</summary>
		/// <param name="tickets">The tickets.</param>
		[Obsolete("Currency balance is managed using the BaaS.")]
		public override void SetTickets(int tickets)
		{
			base.SetTickets(tickets);
			RequestManager.SendRequest<SetCurrencyBalanceRequest>(new SetCurrencyBalanceRequest(Currency.Tickets, tickets));
			Save();
		}

		/// <summary>Removes the amount of tickets.</summary>
		/// <param name="tickets">The amount of tickets to remove.</param>
		[Obsolete("Currency balance is managed using the BaaS.")]
		public override bool RemoveTickets(int tickets)
		{
			// Same rule as RemoveGems: the request and the save happen only when the base removal
			// succeeds.
			bool ticketsUpdated = base.RemoveTickets(tickets);

			if (ticketsUpdated)
			{
				RequestManager.SendRequest<RemoveCurrencyBalanceRequest>(new RemoveCurrencyBalanceRequest(this, Currency.Tickets, tickets));
				Save();
			}

			return ticketsUpdated;
		}

		/// <summary>Starts the episode using the given episode information.</summary>
		/// <param name="episodeMetadata">The information.</param>
		public bool StartEpisode(EpisodeMetadata episodeMetadata, Action onComplete = null)
		{
			if (IsInitialized)
			{
				GarneNia.StorySystem.IStoryRecord episodeRecord = Record.Stories.LoadOrCreateRecord(episodeMetadata);
				RaltarixStoryExtension raltarixStoryExtension = episodeRecord.StoryController.GetBehaviour<RaltarixStoryExtension>();

				// Outside debug builds, an episode that is not first in its story is blocked only
				// when the previous episode has a record that is not finished; a previous episode
				// with no record passes this check.
				if (!FDebug.IsDebugBuild && !episodeMetadata.IsFirstEpisodeInStory && !(episodeMetadata.PreviousEpisode.PlayerEpisodeRecord == null || episodeMetadata.PreviousEpisode.PlayerEpisodeRecord.IsFinished))
				{
					MessageUtility.ShowPreviousEpisodeNotFinishedMessageBox();
					return false;
				}
				else
				{
					// Tracking and patching of character data happen before the runtime starts,
					// and onComplete fires only on a successful start.
					TrackingManager.AddEpisodeStartedEvent(episodeMetadata);
					PatchPlayerData();
					StoryRuntimeManager.StartStory(episodeRecord);

					onComplete?.Invoke();
					return true;
				}
			}

			// Reached only when the player is not initialized; the blocked-episode case returns
			// false earlier without logging.
			Debug.LogError("Please initialize the local player before starting a story.");
			return false;
		}

		/// <summary>Stops the episode using the given episode runtime.</summary>
		/// <param name="storyRuntime">The runtime.</param>
		public void StopEpisode(GarneNia.StorySystem.IStoryRuntime storyRuntime)
		{
			// The stop is tracked at once. Stopping the runtime, switching to the story hub and
			// cleaning up memory wait until the shutter is shown, so the swap happens behind it.
			TrackingManager.AddEpisodeStoppedEvent((GarneNia.StorySystem.IStoryRecord)storyRuntime.Record);

			MonoBehaviourSingleton<ShutterMask>.Instance.Show(() =>
			{
				StoryRuntimeManager.StopStory(storyRuntime);
				MonoBehaviourSingleton<MenuManager>.Instance.ActivateMenu("StoryHub");

				MonoBehaviourSingleton<ShutterMask>.Instance.Hide();
				CleanUpMemory();
			});
		}

		/// <summary>Finishes the episode using the given episode information.</summary>
		/// <param name="episode">The information.</param>
		public void FinishEpisode(EpisodeMetadata episode)
		{
			// Saving, tracking and unlocking happen before the shutter. The record is captured now
			// for the callback, which stops the runtime only when both the record and its runtime
			// exist.
			Save();
			TrackingManager.AddEpisodeCompletedEvent(episode);
			UnlockNextStoryIfNecessary(episode);

			GarneNia.StorySystem.StoryRecord record = episode.PlayerEpisodeRecord;

			MonoBehaviourSingleton<ShutterMask>.Instance.Show(() =>
			{
				if (record != null && episode.PlayerEpisodeRecord.Runtime != null)
				{
					StoryRuntimeManager.StopStory(record.Runtime);
				}

				MonoBehaviourSingleton<MenuManager>.Instance.ActivateMenu("StoryHub");

				MonoBehaviourSingleton<StoryFinishDialog>.Instance.Show(episode);
				MonoBehaviourSingleton<ShutterMask>.Instance.Hide();
				CleanUpMemory();
			});

			// This runs straight away, not inside the shutter callback, so notifications are
			// rescheduled before the finish dialog appears.
			MonoBehaviourSingleton<NotificationsManager>.Instance.ScheduleStaticNotifications();
		}

		private void CleanUpMemory()
		{
			// Collecting first lets assets held only by now-unreachable managed objects be
			// released by UnloadUnusedAssets.
			GC.Collect();
			Resources.UnloadUnusedAssets();
		}

		private void UnlockNextStoryIfNecessary(EpisodeMetadata episode)
		{
			// Only the last episode in its story's list unlocks the next story, and only when a
			// next story exists. For example, finishing episode 3 of 3 sends UnlockStoryRequest,
			// while episode 2 of 3 sends nothing.
			if (episode == episode.ParentStory.EpisodeMetadata.Last())
			{
				StoryMetadata nextStory = episode.ParentStory.NextStory;

				if (nextStory != null)
				{
					RequestManager.SendRequest<UnlockStoryRequest>(new UnlockStoryRequest(this, nextStory));
				}
			}
		}

		/// <summary>Unlocks the episode.</summary>
		/// <param name="episodeInformation">The episode information.</param>
		public void UnlockEpisode(EpisodeMetadata episodeInformation, Action<bool> completed = null)
		{
			// The ticket balance is checked locally against the cost before any request. completed
			// gets false for too few tickets or a request error, and true otherwise; nothing is
			// saved here.
			if (!HasEnoughCurrency(Currency.Tickets, episodeInformation.Cost))
			{
				MessageUtility.ShowNotEnoughTicketsMessage();

				completed?.Invoke(false);
			}
			else
			{
				RequestManager.SendRequest<UnlockEpisodeRequest>(new UnlockEpisodeRequest(this, episodeInformation), (UnlockEpisodeRequest request) =>
				{
					if (request.HasError)
					{
						MessageUtility.ShowGenericBaaSError();
					}

					completed?.Invoke(!request.HasError);
				});
			}
		}

		/// <summary>Resets the episode.</summary>
		/// <param name="episode">The episode.</param>
		/// <param name="completed">True if completed.</param>
		public void ResetEpisode(EpisodeMetadata episode, Action<bool> completed = null)
		{
			if (!HasEnoughCurrency(Currency.Tickets, episode.Cost))
			{
				MessageUtility.ShowNotEnoughTicketsMessage();
				completed?.Invoke(false);
			}
			else
			{
				// The progress dialog is hidden before the error check, so it closes on both
				// outcomes; only a successful reset is tracked and saved.
				ProgressDialog.Instance.Show();

				RequestManager.SendRequest<ResetEpisodeRequest>(new ResetEpisodeRequest(this, episode), (ResetEpisodeRequest request) =>
				{
					ProgressDialog.Instance.Hide();

					if (request.HasError)
					{
						MessageUtility.ShowGenericBaaSError();
					}
					else
					{
						TrackingManager.AddEpisodeRestartedChilliConnectEvent(episode);
						Save();
					}

					completed?.Invoke(!request.HasError);
				});
			}
		}

		/// <summary>Resets the season progression.</summary>
		/// <param name="season">The season.</param>
		public void ResetSeason(ISeason season)
		{
			// The pooled list is returned when the using block ends. Each season story is matched
			// to a record by id: stories with no record are skipped, and each reset record sends
			// an EpisodeResetEvent.
			using (CachedList<IStoryController> stories = CachedList<IStoryController>.Get())
			{
				season.GetStories(stories);

				for (int i = 0; i < stories.Count; i++)
				{
					IStoryController story = stories[i];
					GarneNia.StorySystem.StoryRecord storyRecord = Record.Stories.FindFirst(record => record.StoryController.Id.Equals(story.Id));

					if (storyRecord)
					{
						storyRecord.Reset();
						EventSystem.Instance.SendEvent<EpisodeResetEvent>(@event => @event.Episode = storyRecord.EpisodeMetadata);
					}
				}
			}

			// A single save after the loop covers every reset record.
			Save();
		}

		/// <summary>Sets the name of the player.</summary>
		/// <param name="playerName">Name of the player.</param>
		public void SetName(string playerName)
		{
			Record.SetPlayerName(playerName);
		}

		/// <summary>Sets the player character.</summary>
		/// <param name="character">The character.</param>
		public void SetPlayerCharacter(CharacterSettings character)
		{
			Record.SetPlayerCharacter(character);
		}

		private void PatchPlayerData()
		{
			// When the player character record is missing, nothing is patched, including the other
			// character records.
			if (Record.PlayerCharacterRecord != null)
			{
				Record.PlayerCharacterRecord.PatchAttachmentRecords();

				foreach (GarneNia.Character.ICharacterRecord characterRecord in Record.Characters)
				{
					characterRecord.PatchAvatar();
					characterRecord.PatchAttachmentRecords();
				}
			}
		}

		/// <summary>
		/// Serves both as the reachability-change handler and as the offline message's callback, so
		/// it re-checks each time: still offline shows the message again, and online hides the
		/// message box.
		/// </summary>
		private void HandleInternetReachabilityChangedEvent()
		{
			if (Application.internetReachability == NetworkReachability.NotReachable)
			{
				ShowOfflineMessage();
			}
			else
			{
				MonoBehaviourSingleton<MessageBoxDialog>.Instance.Hide();
			}
		}

		private void ShowOfflineMessage()
		{
			MessageUtility.ShowOfflineMessage(HandleInternetReachabilityChangedEvent);
		}

		private void HandleInventoryReceivedEvent(InventoryReceivedEvent @event)
		{
			SynchronizeInventory();
		}

		/// <summary>Synchronizes the inventory from the server.</summary>
		public void SynchronizeInventory()
		{
		}

		/// <summary>Adds a special offer to the wallet.</summary>
		/// <param name="key">The key.</param>
		/// <param name="expiration">The expiration.</param>
		public bool AddSpecialOffer(string key, DateTime expiration)
		{
			if (Record.AddSpecialOffer(key, expiration))
			{
				Save();
				return true;
			}
			else
			{
				return false;
			}
		}

		/// <summary>Handles the event when currency is replenished.</summary>
		/// <param name="event">The event.</param>
		public void HandleCurrencyReplenishedEvent(CurrencyReplenishedEvent @event)
		{
			// Any earlier wait is killed first, so only one timer runs. A new one starts only for
			// a future time: an event at 12:00 with a next time of 12:30 waits until 12:30, while
			// 11:59 leaves no timer.
			if (ticketsReplenishCoroutine != null)
			{
				ticketsReplenishCoroutine.KillCoroutine();
				ticketsReplenishCoroutine = null;
			}

			if (@event.NextReplenishTime > DateTime.Now)
			{
				ReplenishTimeStamp = @event.NextReplenishTime;
				ticketsReplenishCoroutine = elbeRo.General.Coroutine.Create(ReplenishTickets(ReplenishTimeStamp));
			}
		}

		private IEnumerator ReplenishTickets(DateTime replenishTime)
		{
			// WaitUntil is checked once per frame, so the request goes out on the first frame at
			// or after replenishTime on the local clock.
			yield return new WaitUntil(() => DateTime.Now >= replenishTime);
			RequestManager.SendRequest<ReplenishCurrencyRequest>(new ReplenishCurrencyRequest(this, Currency.Tickets));
		}

		private void HandleAppBecameActive()
		{
			// Essential data is synced only when online and a backend session has started;
			// notifications are rescheduled in every case.
			if (Application.internetReachability != NetworkReachability.NotReachable && ChilliConnectManager.SessionStarted)
			{
				SyncEssentialDataFromCloud();
			}

			NotificationsManager.Instance.ScheduleStaticNotifications();
		}

		/// <summary>Gets the gender of the player character.</summary>
		/// <returns>The gender.</returns>
		public Gender GetGender()
		{
			// Returns Gender.None when the player is not initialized or has no player character
			// record, instead of reading Settings.
			if (IsInitialized && Record.PlayerCharacterRecord)
			{
				return Record.PlayerCharacterRecord.Settings.Gender;
			}
			else
			{
				return Gender.None;
			}
		}
	}
}
