using System;
using System.Text;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using ChilliConnect;
using elbeRo.Audio;
using GarneNia.Platform;
using GarneNia.Platform.ChilliConnect;
using GarneNia.Platform.Notifications;
using elbeRo.Platform;
using Facebook.Unity;
using elbeRo.AssetVerifier.Attributes;
using Helpshift;
using elbeRo.Extensions;
using GarneNia.Player;
using elbeRo.EventSystems;
using elbeRo.UI.UGUI;
using GarneNia.Player.Requests;
using GarneNia.Platform.Social;
using GarneNia.Platform.BaaS.Requests;
using GarneNia.Platform.BaaS.Requests.Events;
using GarneNia.Platform.IAP;
using GarneNia.Platform.Tracking;
using GooglePlayGames;
using LinkFacebookAccountRequest = GarneNia.Platform.BaaS.Requests.LinkFacebookAccountRequest;

namespace GarneNia.UI.Dialogs
{
	[AddComponentMenu("Studio/UI/Dialogs/Dialog: Options")]
	public class OptionsDialog : AbstractDialog<OptionsDialog>
	{
		#region EditorVariables

		[Header("General Settings")]

		[SerializeField, VerifyNotNull]
		private Toggle notificationsButton = null;
		[SerializeField, VerifyNotNull]
		private Toggle soundToggle = null;
		[SerializeField, VerifyNotNull]
		private GameObject facebookButton = null;
		[SerializeField, VerifyNotNull]
		private Toggle googlePlayServicesToggle = null;
		[SerializeField, VerifyNotNull]
		private GameObject achievementsButton = null;

		[Header("Social")]

		[SerializeField, VerifyNotNull]
		private GameObject twitterButton = null;
		[SerializeField, VerifyNotNull]
		private GameObject openFacebookButton = null;
		[SerializeField, VerifyNotNull]
		private GameObject snapchatButton = null;
		[SerializeField, VerifyNotNull]
		private GameObject instagramButton = null;
		[SerializeField, VerifyNotNullOrEmpty]
		private string twitterURL = "http://www.twitter.com";
		[SerializeField, VerifyNotNullOrEmpty]
		private string facebookURL = "http://www.facebook.com";
		[SerializeField, VerifyNotNullOrEmpty]
		private string snapchatURL = "http://www.snapchat.com";
		[SerializeField, VerifyNotNullOrEmpty]
		private string instagramURL = "http://www.instagram.com";

		[Header("Help and Support")]

		[SerializeField, VerifyNotNull]
		private GameObject helpButton = null;
		[SerializeField, VerifyNotNull]
		private GameObject termsButton = null;
		[SerializeField, VerifyNotNull]
		private GameObject privacyButton = null;
		[SerializeField, VerifyNotNull]
		private GameObject restoreButton = null;
		[SerializeField, VerifyNotNullOrEmpty]
		private string helpURL = "http://www.studio.example/support";
		[SerializeField, VerifyNotNullOrEmpty]
		private string termsURL = "http://www.studio.example";
		[SerializeField, VerifyNotNullOrEmpty]
		private string privacyURL = "http://www.studio.example";
		[SerializeField, VerifyNotNull]
		private Text versionText = null;

		[SerializeField, VerifyNotNull]
		private GameObject googleContainer = null;
		[SerializeField, VerifyNotNull]
		private GameObject facebookContainer = null;

		[Header("User Login")]

		[SerializeField, VerifyNotNull]
		private GameObject signInButton = null;
		[SerializeField, VerifyNotNull]
		private GameObject signUpButton = null;
		[SerializeField, VerifyNotNull]
		private GameObject updateButton = null;
		[SerializeField, VerifyNotNull]
		private Text loggedInUser = null;

		[SerializeField, VerifyNotNull]
		private GameObject rateAppButton = null;

		[Header("Debug")]

		[SerializeField, VerifyNotNull]
		private GameObject hiddenPasswordButton = null;
		[SerializeField, VerifyNotNull]
		private GameObject hiddenSyncEconomyButton = null;

		#endregion
		#region Variables

		private int timesTappedPasswordButton;
		private int timesTappedVersionNumber;

		#endregion
		#region UnityMethods
		/// <summary>
		/// Called when we first instantiate the dialog.
		/// </summary>
		protected override void OnAwake()
		{
			base.OnAwake();

			//General Settings

			UGUIEventListener.Get(facebookButton).onPointerClick += HandleFacebookButtonClickEvent;
			UGUIEventListener.Get(achievementsButton).onPointerClick += HandleAchievementsButtonClickEvent;

			//User Login

			UGUIEventListener.Get(signInButton).onPointerClick += HandleSignInButtonClickEvent;
			UGUIEventListener.Get(signUpButton).onPointerClick += HandleSignUpButtonClickEvent;
			UGUIEventListener.Get(updateButton).onPointerClick += HandleUpdateButtonClickEvent;

			//Social

			UGUIEventListener.Get(openFacebookButton).onPointerClick += HandleOpenFacebookButtonClickEvent;
			UGUIEventListener.Get(twitterButton).onPointerClick += HandleTwitterButtonClickEvent;
			UGUIEventListener.Get(snapchatButton).onPointerClick += HandleSnapchatButtonClickEvent;
			UGUIEventListener.Get(instagramButton).onPointerClick += HandleInstagramButtonClickEvent;

			//Help and Support

			UGUIEventListener.Get(helpButton).onPointerClick += HandleHelpButtonClickEvent;
			UGUIEventListener.Get(termsButton).onPointerClick += HandleTermsButtonClickEvent;
			UGUIEventListener.Get(privacyButton).onPointerClick += HandlePrivacyButtonClickEvent;
			UGUIEventListener.Get(restoreButton).onPointerClick += HandleRestoreButtonClickEvent;

			UGUIEventListener.Get(rateAppButton).onPointerClick += HandleRateAppButtonClickEvent;

			// A missing debug button is skipped rather than handed to UGUIEventListener.Get.
			if(this.hiddenPasswordButton)
			{
				UGUIEventListener.Get(this.hiddenPasswordButton).onPointerClick += HandleHiddenPasswordButtonClickEvent;
			}

			if(this.hiddenSyncEconomyButton != null)
			{
				UGUIEventListener.Get(this.hiddenSyncEconomyButton).onPointerClick += HandleHiddenSynchronizeEconomyButtonClickEvent;
			}
		}

		/// <summary>
		/// Called when this dialog is enabled.
		/// </summary>
		protected override void OnEnable()
		{
			base.OnEnable();

			// Listeners live only while the dialog is enabled, so a hidden dialog doesn't refresh
			// its widgets. OnDisable removes exactly these four.
			EventSystem.Instance.AddListener<FacebookLinkChangedEvent>(HandleFacebookLinkStatusEvent);
			EventSystem.Instance.AddListener<PlayerDetailsReceivedEvent>(HandlePlayerDetailsReceivedEvent);
			EventSystem.Instance.AddListener<PushTokenRegisteredEvent>(HandlePushTokenRegisteredEvent);
			EventSystem.Instance.AddListener<PushTokenUnregisteredEvent>(HandlePushTokenUnregisteredEvent);
		}

		/// <summary>
		/// Called when this dialog is disabled.
		/// </summary>
		private void OnDisable()
		{
			EventSystem.Instance.RemoveListener<FacebookLinkChangedEvent>(HandleFacebookLinkStatusEvent);
			EventSystem.Instance.RemoveListener<PlayerDetailsReceivedEvent>(HandlePlayerDetailsReceivedEvent);
			EventSystem.Instance.RemoveListener<PushTokenRegisteredEvent>(HandlePushTokenRegisteredEvent);
			EventSystem.Instance.RemoveListener<PushTokenUnregisteredEvent>(HandlePushTokenUnregisteredEvent);
		}
		#endregion
		#region PublicMethods

		/// <summary>
		/// Basic show method.
		/// </summary>
		public void Show()
		{
			// No data or callbacks are passed. The dialog reads everything it shows from the
			// managers in UpdateDataInternal.
			ShowInternal(null, null);
		}
		#endregion
		#region PrivateMethods

		/// <summary>
		/// Updates the data internal.
		/// </summary>
		protected override void UpdateDataInternal()
		{
			// Listeners are detached while the Update* calls below set Toggle.isOn. Unity's isOn
			// setter raises onValueChanged, so refreshing the view would otherwise mute audio,
			// register or unregister notifications, or sign in or out of Google Play Games.
			UnregisterToggleListener();

			UpdateSoundSettings();
			UpdateNotificationsToggle();
			UpdateFacebookButton();
			UpdateVersionText();
			UpdateSocial();
			UpdatePlayerDetails();
			UpdateHelpAndSupport();

			// Reattached only after every toggle reflects the current state, so from here on only
			// player input reaches the handlers.
			RegisterToggleListener();
		}

		/// <summary>
		/// Registers tge toggle events.
		/// </summary>
		private void RegisterToggleListener()
		{
			notificationsButton.onValueChanged.AddListener(HandleNotificationToggleChangedEvent);
			soundToggle.onValueChanged.AddListener(HandleSoundToggleChangedEvent);
			googlePlayServicesToggle.onValueChanged.AddListener(HandleGPGSToggleChangedEvent);
		}

		/// <summary>
		/// Unregisters the toggle events.
		/// </summary>
		private void UnregisterToggleListener()
		{
			notificationsButton.onValueChanged.RemoveListener(HandleNotificationToggleChangedEvent);
			soundToggle.onValueChanged.RemoveListener(HandleSoundToggleChangedEvent);
			googlePlayServicesToggle.onValueChanged.RemoveListener(HandleGPGSToggleChangedEvent);
		}

		/// <summary>
		/// Checks and updates the sound toggle UI based on if sound effects are muted.
		/// </summary>
		private void UpdateSoundSettings()
		{
			// The toggle reflects only the effects category, while the handler mutes effects and
			// music together. The two stay in step only while nothing else mutes them separately.
			this.soundToggle.isOn = AudioManager.GetIsMuted(AudioManager.sfxCategoryId) == false;
		}

		/// <summary>
		/// Updates the facebook button UI.
		/// </summary>
		private void UpdateFacebookButton()
		{
			Text facebookButtonLabel = this.facebookButton.GetComponentInChildren<Text>();
			facebookButtonLabel.text = (ChilliConnectManager.IsLinkedToFacebook)
				? StringExtension.GetLocalized("OptionsDialog.Button.Label.FacebookLogout")
				: StringExtension.GetLocalized("OptionsDialog.Button.Label.FacebookLogin");
		}

		/// <summary>
		/// Updates the notifications toggle UI.
		/// </summary>
		private void UpdateNotificationsToggle()
		{
			// The toggle mirrors whether a device token is registered. It is corrected again when
			// the push token events arrive.
			notificationsButton.isOn = NotificationsManager.IsDeviceTokenRegistered;
		}


		/// <summary>
		/// Updates the version text element.
		/// </summary>
		private void UpdateVersionText()
		{
			StringBuilder builder = new StringBuilder();
			builder.Append("Version: ");
			builder.Append(Application.version);

			// The commit is appended only when it is set, for example "Version: 1.4.2 (a1b2c3d)".
			// Without it the text is "Version: 1.4.2".
			string commit = RuntimePlayerSettings.Get("gitShortCommit", string.Empty);
			if(string.IsNullOrEmpty(commit) == false)
			{
				builder.Append(" (");
				builder.Append(commit);
				builder.Append(")");
			}

			this.versionText.text = builder.ToString();
		}

		/// <summary>
		/// Updates the social networks UI for whether the player is authenticated or not.
		/// </summary>
		private void UpdateSocial()
		{
			// Both containers are always shown, regardless of authentication.
			this.googleContainer.SetActive(true);
			this.googlePlayServicesToggle.isOn = AchievementsManager.Instance.IsAuthenticated;

			this.facebookContainer.SetActive(true);
		}

		/// <summary>
		/// Updates the current players details.
		/// </summary>
		private void UpdatePlayerDetails()
		{
			string loggedInUserName = LocalPlayer.Instance.Record.UserName;
			string email = LocalPlayer.Instance.Record.Email;

			UpdateUserDetailsButtons(loggedInUserName, email);
			UpdateUserNameDetails(loggedInUserName, email);
		}

		/// <summary>
		/// Updates the help and support options.
		/// </summary>
		private void UpdateHelpAndSupport()
		{
			// Restore purchases is offered only on iOS players.
			this.restoreButton.SetActive(Application.platform == RuntimePlatform.IPhonePlayer);
		}

		/// <summary>
		/// Updates the user sign in and sign up buttons.
		/// </summary>
		/// <param name="userName">User name.</param>
		/// <param name="email">Email Address.</param>
		private void UpdateUserDetailsButtons(string userName, string email)
		{
			// The update button replaces sign in and sign up once any identity is known: a user
			// name, an email, or a Facebook link.
			bool haveUserDetails = (string.IsNullOrEmpty(userName) == false ||
				string.IsNullOrEmpty(email) == false ||
				ChilliConnectManager.IsLinkedToFacebook == true);

			this.signInButton.SetActive(!haveUserDetails);
			this.signUpButton.SetActive(!haveUserDetails);
			this.updateButton.SetActive(haveUserDetails);
		}

		/// <summary>
		/// Updates user details gameobject based on whether a user has an email address or is facebook connected.
		/// </summary>
		/// <param name="userName">User name.</param>
		/// <param name="email">Email Address.</param>
		private void UpdateUserNameDetails(string userName, string email)
		{
			// This check differs from UpdateUserDetailsButtons because a user name alone doesn't
			// show the label. When the player is linked to Facebook without an email, the label is
			// visible but its text is the empty or null email.
			bool hasUserNameDetails = (string.IsNullOrEmpty(email) == false || ChilliConnectManager.IsLinkedToFacebook == true);
			this.loggedInUser.gameObject.SetActive(hasUserNameDetails);

			this.loggedInUser.text = email;
		}


		/// <summary>
		/// Handles the notification toggle changed event.
		/// </summary>
		private void HandleNotificationToggleChangedEvent(bool toggled)
		{
			if(toggled)
			{
				NotificationsManager.RegisterNotifications();
			}
			else
			{
				NotificationsManager.UnregisterNotifications();
			}
		}

		/// <summary>
		/// Handles the sound toggle changed event.
		/// </summary>
		private void HandleSoundToggleChangedEvent(bool toggled)
		{
			// Effects and music are switched as one setting. Reading the state back afterwards
			// means the toggle shows what AudioManager actually holds.
			AudioManager.Mute(AudioManager.sfxCategoryId, !toggled);
			AudioManager.Mute(AudioManager.musicCategoryId, !toggled);

			UpdateSoundSettings();
		}

		/// <summary>
		/// Handles the Google Play Games toggle changed event.
		/// </summary>
		private void HandleGPGSToggleChangedEvent(bool toggled)
		{
			if(toggled)
			{
				// The view is refreshed whatever the result, so the toggle shows the real
				// authentication state rather than the tapped value.
				AchievementsManager.Instance.Authenticate(success =>
					{
						UpdateSocial();
					});
			}
			else
			{
				// Signing out completes synchronously here, so the view can be refreshed straight
				// away.
				PlayGamesPlatform.Instance.SignOut();
				UpdateSocial();
			}
		}

		/// <summary>
		/// Handles the facebook button click event.
		/// </summary>
		/// <param name="button">The clicked button.</param>
		private void HandleFacebookButtonClickEvent(GameObject button)
		{
			if(FB.IsLoggedIn == false)
			{
				// Only the public profile permission is requested. The login callback always goes
				// on to ToggleLinkFacebookToChilliConnect, which picks link or unlink from the
				// cloud link state, not from FB.IsLoggedIn.
				FB.LogInWithReadPermissions(new List<string>{"public_profile"}, OnFaceLoginFinished);
			}
			else
			{
				// Confirming calls the same toggle. Cancel passes null, so nothing runs.
				MessageUtility.ShowOKCancelMessageBox(
					"Confirm Logout",
					"You will lose all of the progress associated with this Facebook account if you logout. Are you sure you want to do this?",
					"Button.Label.Yes",
					"Button.Label.No",
					ToggleLinkFacebookToChilliConnect,
					null
				);
			}
		}

		/// <summary>
		/// Handles the achievements button click event.
		/// </summary>
		/// <param name="button">The clicked button.</param>
		private void HandleAchievementsButtonClickEvent(GameObject button)
		{
			AchievementsManager.Instance.ShowDefaultAchievementsOverlay(true);
		}

		/// <summary>
		/// Handles the help ticket button click event.
		/// </summary>
		/// <param name="button">The clicked button.</param>
		private void HandleHelpButtonClickEvent(GameObject button)
		{
			// The Helpshift SDK is only used on device. In the editor the help URL opens instead.
			if(Application.isEditor == false)
			{
				HelpshiftSdk hs = HelpshiftSdk.getInstance();
				Dictionary<string, object> meta = new Dictionary<string, object>();
				{
					// The metadata attached to the FAQ session gives support the cloud id and the
					// currency balances. Balances are sent as strings.
					meta.Add("ChilliConnectId", ChilliConnectManager.ChilliConnectId);
					meta.Add("TicketsBalance", LocalPlayer.Instance.Record.Tickets.ToString());
					meta.Add("GemsBalance", LocalPlayer.Instance.Record.Gems.ToString());

					ChilliConnectManager.AddLoginStepsToMetadata(meta);
				}

				hs.showFAQsWithMeta(meta);
			}
			else
			{
				Application.OpenURL(this.helpURL);
			}
		}

		/// <summary>
		/// Handles the terms button click event.
		/// </summary>
		/// <param name="button">The clicked button.</param>
		private void HandleTermsButtonClickEvent(GameObject button)
		{
			Application.OpenURL(this.termsURL);
		}

		/// <summary>
		/// Handles the privacy button click event.
		/// </summary>
		/// <param name="button">The clicked button.</param>
		private void HandlePrivacyButtonClickEvent(GameObject button)
		{
			Application.OpenURL(this.privacyURL);
		}

		/// <summary>
		/// Handles the sign in button click event.
		/// </summary>
		/// <param name="button">The clicked button.</param>
		private void HandleSignInButtonClickEvent(GameObject button)
		{
			SignInDialog.Instance.Show();
		}

		/// <summary>
		/// Handles the sign up button click event.
		/// </summary>
		/// <param name="button">The clicked button.</param>
		private void HandleSignUpButtonClickEvent(GameObject button)
		{
			SignUpDialog.Instance.Show(LocalPlayer.Instance, "Dialog.SignUp.Headline");
		}

		/// <summary>
		/// Handles the update button click event.
		/// </summary>
		/// <param name="button">The clicked button.</param>
		private void HandleUpdateButtonClickEvent(GameObject button)
		{
			SignUpDialog.Instance.Show(LocalPlayer.Instance, "Dialog.SignUp.Headline.Update");
		}

		/// <summary>
		/// Handles the facebook link status event.
		/// </summary>
		private void HandleFacebookLinkStatusEvent(FacebookLinkChangedEvent @event)
		{
			UpdateFacebookButton();
		}

		/// <summary>
		/// Handles the player details received event.
		/// </summary>
		private void HandlePlayerDetailsReceivedEvent(PlayerDetailsReceivedEvent @event)
		{
			UpdatePlayerDetails();
		}

		/// <summary>
		/// Handles the push token registered event.
		/// </summary>
		private void HandlePushTokenRegisteredEvent(PushTokenRegisteredEvent @event)
		{
			UpdateNotificationsToggle();
		}

		/// <summary>
		/// Handles the push token unregistered event.
		/// </summary>
		private void HandlePushTokenUnregisteredEvent(PushTokenUnregisteredEvent @event)
		{
			UpdateNotificationsToggle();
		}

		/// <summary>
		/// Handles the open facebook button click event.
		/// </summary>
		/// <param name="button">The clicked button.</param>
		private void HandleOpenFacebookButtonClickEvent(GameObject button)
		{
			Application.OpenURL(this.facebookURL);
		}

		/// <summary>
		/// Handles the twitter button click event.
		/// </summary>
		/// <param name="button">The clicked button.</param>
		private void HandleTwitterButtonClickEvent(GameObject button)
		{
			Application.OpenURL(this.twitterURL);
		}

		/// <summary>
		/// Handles the snapchat button click event.
		/// </summary>
		/// <param name="button">The clicked button.</param>
		private void HandleSnapchatButtonClickEvent(GameObject button)
		{
			Application.OpenURL(this.snapchatURL);
		}

		/// <summary>
		/// Handles the instagram button click event.
		/// </summary>
		/// <param name="button">The clicked button.</param>
		private void HandleInstagramButtonClickEvent(GameObject button)
		{
			Application.OpenURL(this.instagramURL);
		}

		/// <summary>
		/// Handles the restore button click event.
		/// </summary>
		/// <param name="button">The clicked button.</param>
		void HandleRestoreButtonClickEvent(GameObject button)
		{
			MessageBoxDialog.ButtonCallback restoreCallback = new MessageBoxDialog.ButtonCallback("Dialog.Optiopns.Button.Label.RestoreIAP".GetLocalized(), IAPManager.Instance.Restore);
			MessageBoxDialog.ButtonCallback cancelCallbacks = new MessageBoxDialog.ButtonCallback("Button.Label.Cancel".GetLocalized());
			MessageBoxDialog.Instance.Show("Dialog.Optiopns.Button.Label.RestoreIAP".GetLocalized(), "Dialog.Options.RestorePurchases.Modal".GetLocalized(), restoreCallback, cancelCallbacks);
		}

		/// <summary>
		/// Handles the Rate app button click event.
		/// </summary>
		/// <param name="button">The clicked button.</param>
		void HandleRateAppButtonClickEvent(GameObject button)
		{
			OpenRateApp();
		}

		/// <summary>
		/// Handles the hidden password button click event.
		/// </summary>
		/// <param name="button">The clicked button.</param>
		void HandleHiddenPasswordButtonClickEvent(GameObject button)
		{
			// The first five taps only count up. The counter goes 0→5 over taps one to five, and
			// the sixth tap opens the prompt. The counter is reset only inside the prompt
			// callback, so while it stays at 5 every further tap reopens the prompt.
			if(this.timesTappedPasswordButton < 5)
			{
				this.timesTappedPasswordButton ++;
				return;
			}

			InputMessageBox.Instance.Show("Enter Password", string.Empty, inputString =>
				{
					// Null, empty and whitespace-only input sends no request. The box is still
					// hidden and the counter reset whatever was entered.
					if(string.IsNullOrEmpty(inputString) == false && string.IsNullOrEmpty(inputString.Trim()) == false)
					{
						GarneNia.Platform.BaaS.Requests.RequestManager.SendRequest(new CompensatePlayerRequest(inputString));
					}

					InputMessageBox.Instance.Hide(null);
					this.timesTappedPasswordButton = 0;
				});
		}

		/// <summary>
		/// Handles the hidden synchronize economy button click event.
		/// </summary>
		/// <param name="button">The clicked button.</param>
		void HandleHiddenSynchronizeEconomyButtonClickEvent(GameObject button)
		{
			// Three taps are counted first, and the fourth starts a refresh. The counter returns
			// to 0 only when the refresh callback runs, so every tap before then starts another
			// refresh.
			if(this.timesTappedVersionNumber < 3)
			{
				this.timesTappedVersionNumber ++;
				return;
			}

			EconomySettings.Refresh(
				request =>
				{
					this.timesTappedVersionNumber = 0;
				}, false);
		}

		#region Facebook Callbacks

		/// <summary>
		/// Occurs when the facebook login operation is completed.
		/// </summary>
		/// <param name="result">Contains the login result.</param>
		private void OnFaceLoginFinished(ILoginResult result)
		{
			TrackingManager.AddPlayerLoggedInUsingFacebookEvent();

			ToggleLinkFacebookToChilliConnect();
		}

		#endregion
		#region Social Helper Methods

		/// <summary>
		/// Attemps to link or unlink a players facebook information from ChilliConnect.
		/// </summary>
		private void ToggleLinkFacebookToChilliConnect()
		{
			if(ChilliConnectManager.IsLinkedToFacebook)
			{
				UnlinkFromFacebook();
				return;
			}

			LinkToFacebook();
		}

		/// <summary>
		/// Links the facebook credentials to ChilliConnect credentials.  If the facebook credentials are already connected
		/// to a ChilliConnect account, switch accounts.
		/// </summary>
		private void LinkToFacebook()
		{
			// Trying a Facebook login first tells apart a Facebook identity that already owns a
			// cloud account from one that doesn't. LoginNotFound means no account exists, so
			// Facebook is linked to the current player. Any other error does nothing here.
			LoginPlayerWithFacebookRequest checkIfAccountExistsRequest = new LoginPlayerWithFacebookRequest();
			RequestManager.SendRequest(checkIfAccountExistsRequest, request =>
				{
					if(request.HasError)
					{
						if(request.ErrorCode == LogInUsingFacebookError.Error.LoginNotFound)
						{
							LinkFacebookAccount();
						}
					}
					else
					{
						// Success means the device switches to the existing account. The device id
						// is unlinked, then all data is pulled from the cloud, and only after that
						// sync is the inventory requested, so it belongs to the new account.
						RequestManager.SendRequest(new UnlinkPlayerMobileDeviceIdRequest(), r =>
							{
								LocalPlayer.Instance.SyncAllDataFromCloud(op =>
									{
										RequestManager.SendRequest(new GetPlayerInventoryRequest(LocalPlayer.Instance));
									});
							});

						// This runs as soon as the unlink request is sent, before the sync
						// finishes.
						UpdateFacebookButton();
					}
				});
		}

		/// <summary>
		/// Links the facebook account.
		/// </summary>
		private void LinkFacebookAccount()
		{
			ProgressDialog.Instance.Show();

			LinkFacebookAccountRequest linkRequest = new LinkFacebookAccountRequest();
			RequestManager.SendRequest(linkRequest, request =>
				{
					ProgressDialog.Instance.Hide(null);

					if(request.HasError == false)
					{
						// Now we need to pull in data from facebook.
						RequestManager.SendRequest(new UnlinkPlayerMobileDeviceIdRequest(), r =>
							{
								LocalPlayer.Instance.SyncAllDataFromCloud(op =>
									{
										RequestManager.SendRequest(new GetPlayerInventoryRequest(LocalPlayer.Instance));
									});
							});
					}

					// The button label is refreshed on failure too, so it matches whatever link
					// state the manager reports.
					UpdateFacebookButton();
				});
		}

		/// <summary>
		/// Unlinks from ChilliConnect and logs player out of facebook.
		/// </summary>
		private void UnlinkFromFacebook()
		{
			UnlinkFacebookAccountRequest unlinkRequest = new UnlinkFacebookAccountRequest();
			RequestManager.SendRequest(unlinkRequest, request =>
				{
					if(request.HasError == false)
					{
						// The stored id is cleared before the sync so that the sync runs without
						// the unlinked account's id.
						ChilliConnectManager.ChilliConnectId = string.Empty;
						LocalPlayer.Instance.SyncAllDataFromCloud();
					}

					UpdateFacebookButton();
				});
		}

		/// <summary>
		/// Opens the store page to rate the app.
		/// </summary>
		private void OpenRateApp()
		{
			Application.OpenURL(string.Format("market://details?id={0}", Application.identifier));
		}
		#endregion
		#endregion
	}
}
