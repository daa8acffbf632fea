/*
 * Signs the player in with an email address and password, then pulls their data from the cloud. A
 * confirm click checks for a password, LoginUser requires an email-shaped user name, and
 * SendRequest locks the dialog while the login request runs, showing a message box on error and
 * passing success back. On success the dialog logs a tracking event, starts the cloud sync and
 * hides. PostSynchroniseFromCloud later saves the local record, requests the inventory and
 * re-links the device id by unlinking first.
 */
using GarneNia.Player;
using GarneNia.Platform.BaaS.Requests;
using GarneNia.Platform.Tracking;
using elbeRo.AssetVerifier.Attributes;
using elbeRo.Extensions;
using elbeRo.Platform;
using elbeRo.UI.UGUI;
using System;
using UnityEngine;
using UnityEngine.UI;

namespace GarneNia.UI.Dialogs
{
    /// <summary>
    /// A <see cref="SignInDialog"/> allows imformation to be displayed to the player.
    /// <para>
    /// Allows sign in details to be created by the player after a large gameplay achievement has been reached.
    /// This information can then be used on other devices whilst remaining persistent in the cloud..
    /// </para>
    /// </summary>
    [AddComponentMenu("Raltarix/UI/Dialogs/UI: Sign In Dialog")]
    public class SignInDialog : AbstractDialog<SignInDialog>
    {
        #region Inspector Variables

        [SerializeField]
        [VerifyNotNull]
        InputField userNameInput;

        [SerializeField]
        [VerifyNotNull]
        InputField passwordInput;

        [SerializeField]
        [VerifyNotNull]
        GameObject confirmButton;

        #endregion
        //----------------------------------------------------------------------

        protected override void OnAwake()
        {
            base.OnAwake();

            // The handler is attached in OnAwake and not removed anywhere in this class, so each
            // Awake adds one subscription.
            UGUIEventListener.Get(confirmButton).onPointerClick += HandleConfirmButtonClickEvent;
        }

        //----------------------------------------------------------------------

        /// <summary>
        /// Shows this instance.
        /// </summary>
        public void Show()
        {
            ShowInternal();
        }

        //----------------------------------------------------------------------

        protected override void UpdateDataInternal () { }

        //----------------------------------------------------------------------

        void HandleConfirmButtonClickEvent(GameObject button)
        {
            var userName = userNameInput.text;
            var password = passwordInput.text;

            // A null or empty password stops here with a message and no request; the user name is
            // validated later in LoginUser.
            if (string.IsNullOrEmpty(password))
            {
                ShowNoPasswordMessage();
            }
            else
            {
                // Always use email, retained username for legacy support.
                LoginUser(userName, password, (bool success) =>
                {
                    // Only success tracks, syncs and hides; on failure the dialog stays open and
                    // SendRequest has already shown the error box.
                    if (success)
                    {
                        TrackingManager.AddPlayerLoggedInUsingEmailEvent();

                        // The sync completes asynchronously, so PostSynchroniseFromCloud can run
                        // after the dialog has been hidden.
                        LocalPlayer.Instance.SyncAllDataFromCloud(PostSynchroniseFromCloud);

                        Hide(null);
                    }
                });
            }
        }

        //----------------------------------------------------------------------

        void LoginUser(string userName, string password, Action<bool> onCompleted)
        {
            // A non-email name shows a message and never calls onCompleted, so the success lambda
            // is simply dropped for that case.
            if (userName.IsEmailAddress())
            {
                LoginUserWithEmail(userName, password, onCompleted);
            }
            else
            {
                ShowInvalidUserNameMessage();
            }
        }

        //----------------------------------------------------------------------

        void LoginUserWithName (string userName, string password, Action<bool> onCompleted)
        {
            // Builds a user-name login request and sends it through the same locking path as the
            // email login.
            var requestInstance = new LoginUsingUserNameRequest(userName, password);

            SendRequest(requestInstance, onCompleted);
        }

        //----------------------------------------------------------------------

        void LoginUserWithEmail (string email, string password, Action<bool> onCompleted)
        {
            var requestInstance = new LoginUsingEmailRequest(email, password);

            SendRequest(requestInstance, onCompleted);
        }

        //----------------------------------------------------------------------

        void SendRequest (IRequest request, Action<bool> onCompleted)
        {
            // Locking input before sending keeps a second confirm click from starting a parallel
            // login; the callback unlocks it whether or not the request failed.
            SetInteractable(false);

            RequestManager.SendRequest(request, (finishedRequest) =>
            {
                SetInteractable(true);

                // The error box is opened before onCompleted runs, so it is already up when the
                // caller reacts.
                if (finishedRequest.HasError == true)
                {
                    ShowLoginRequestError(finishedRequest.Error);
                }

                if (onCompleted != null)
                {
                    // onCompleted receives true exactly when the finished request has no error.
                    onCompleted(!finishedRequest.HasError);
                }
            });
        }

        //----------------------------------------------------------------------

        void PostSynchroniseFromCloud (Player.Requests.IPlayerOperation playerOperation)
        {
            // The synced record is saved and PlayerPrefs flushed before any further requests, so
            // the downloaded data is persisted even if those requests never finish.
            LocalPlayer.SaveRecord(LocalPlayer.Instance.Record);
            PlayerPrefsManager.Save();

            // Sent without a callback; its result is not waited on.
            RequestManager.SendRequest(new GetPlayerInventoryRequest(LocalPlayer.Instance));

            // Update device id, remove then add.

            RequestManager.SendRequest(new UnlinkPlayerMobileDeviceIdRequest(), (unlinkRequest) =>
            {
                // Linking is sent only from the unlink callback, so it always follows the unlink,
                // and it runs even when the unlink reports an error because HasError is not
                // checked.
                RequestManager.SendRequest(new LinkPlayerMobileDeviceIdRequest());
            });
        }

        //----------------------------------------------------------------------

        void ShowInvalidUserNameMessage()
        {
            // Each message box offers one OK button that only closes it; the strings are
            // localization keys resolved at call time.
            var okButtonCallback = new MessageBoxDialog.ButtonCallback("Button.Label.OK".GetLocalized());

            MessageBoxDialog.Instance.Show("MessageBox.Headline.PlayerDetailsError".GetLocalized(), "MessageBox.Headline.PlayerDetailsError.InvalidEmail".GetLocalized(), okButtonCallback);
        }

        //----------------------------------------------------------------------

        void ShowNoPasswordMessage()
        {
            var okButtonCallback = new MessageBoxDialog.ButtonCallback("Button.Label.OK".GetLocalized());

            MessageBoxDialog.Instance.Show("MessageBox.Headline.PlayerDetailsError".GetLocalized(), "MessageBox.Headline.PlayerDetailsPasswordError".GetLocalized(), okButtonCallback);
        }

        //----------------------------------------------------------------------

        void ShowLoginRequestError(string error)
        {
            var okButtonCallback = new MessageBoxDialog.ButtonCallback("Button.Label.OK".GetLocalized());

            MessageBoxDialog.Instance.Show("MessageBox.Headline.PlayerDetailsError".GetLocalized(), "MessageBox.Message.PlayerDetailsLoginError".GetLocalized(), okButtonCallback);
        }
    }
}
