/*
 * Lets the player set a user name, password and email for a given player record and submits them
 * in one request. Show stores the player, headline key and success callback, then
 * UpdateDataInternal fills the inputs from the record and clears the password. Confirm sends a
 * SetPlayerDetailsRequest while the dialog is locked; on success it saves the local player, runs
 * the callback and hides, and on error it shows a details message and stays open.
 */
using GarneNia.Player;
using GarneNia.Platform.BaaS.Requests;
using elbeRo.AssetVerifier.Attributes;
using elbeRo.Extensions;
using elbeRo.UI.UGUI;
using System;
using UnityEngine;
using UnityEngine.UI;

namespace GarneNia.UI.Dialogs
{
    /// <summary>
    /// A <see cref="SignUpDialog"/> allows imformation to be displayed to the player.
    /// <para>
    /// Allows sign in details to be created by the player after a large gameplay achievement has been reached.
    /// This information can then be used on other devices whilst remaining persistent in the cloud..
    /// </para>
    /// </summary>
    [AddComponentMenu("Raltarix/UI/Dialogs/UI: Sign Up Dialog")]
    public class SignUpDialog : AbstractDialog<SignUpDialog>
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
        InputField emailInput;

        [SerializeField]
        [VerifyNotNull]
        GameObject confirmButton;

        [SerializeField]
        [VerifyNotNull]
        Text headlineText;

        #endregion

        /// <summary>
        /// Set by Show and read by UpdateDataInternal and SetPlayerDetails, so Show must run before
        /// either.
        /// </summary>
        IPlayer player;
        Action onSuccessfulSignIn;
        string headline;

        //----------------------------------------------------------------------

        protected override void OnAwake()
        {
            base.OnAwake();

            UGUIEventListener.Get(confirmButton).onPointerClick += HandleConfirmButtonClickEvent;
        }

        //----------------------------------------------------------------------

        /// <summary>
        /// Shows this instance.
        /// </summary>
        public void Show(IPlayer player, string headline = "Dialog.SignUp.Headline", Action onSuccessfulSignIn = null)
        {
            this.player = player;
            // headline is a localization key, "Dialog.SignUp.Headline" by default, resolved in
            // UpdateDataInternal.
            this.headline = headline;
            this.onSuccessfulSignIn = onSuccessfulSignIn;

            ShowInternal();
        }

        //----------------------------------------------------------------------

        protected override void UpdateDataInternal ()
        {
            userNameInput.text = player.Record.UserName;

            emailInput.text = player.Record.Email;
            // The password is never prefilled; it is blank after every refresh.
            passwordInput.text = string.Empty;

            headlineText.text = headline.GetLocalized();
        }

        //----------------------------------------------------------------------

        void HandleConfirmButtonClickEvent (GameObject button)
        {
            SetPlayerDetails();
        }

        //----------------------------------------------------------------------

        void SetPlayerDetails()
        {
            // The user name text is passed twice, as the second and the fifth argument.
            var request = new SetPlayerDetailsRequest(
                player,
                userNameInput.text,
                passwordInput.text,
                emailInput.text,
                userNameInput.text);

            // Stays locked until the response arrives, so repeat clicks cannot send duplicate
            // requests.
            SetInteractable(false);

            RequestManager.SendRequest(request, (r) =>
            {
                SetInteractable(true);

                if (r.HasError == true)
                {
                    MessageUtility.ShowPlayerDetailsError();
                }
                else
                {
                    // Saves LocalPlayer.Instance, which is not necessarily the player passed to
                    // Show.
                    LocalPlayer.Instance.Save();

                    if (onSuccessfulSignIn != null)
                    {
                        onSuccessfulSignIn();
                    }

                    // Hide runs after the success callback has returned.
                    Hide();
                }
            });
        }
        
    }
}
