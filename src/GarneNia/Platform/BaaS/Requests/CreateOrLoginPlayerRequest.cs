/*
 * Picks the login path for the local player. When the stored record has both an email and a
 * password, it chains an email login with them; otherwise it chains a login or link by mobile id.
 * In both branches this request finishes successfully right away, and the actual authentication is
 * left to the chained request.
 */
using GarneNia.Extensions;
using GarneNia.Platform.BaaS;
using GarneNia.Platform.BaaS.Requests;
using GarneNia.Platform.ChilliConnect;
using GarneNia.Player;
using GarneNia.UI;
using elbeRo;
using elbeRo.Extensions;
using elbeRo.Singleton;
using UnityEngine;

namespace GarneNia.Platform.BaaS.Requests
{
    /// <summary>
    /// Create or login player request.
    /// </summary>
    public sealed class CreateOrLoginPlayerRequest : AbstractRequest
    {
        //==================================================
        #region Methods

        #region Implemented

        protected override void StartRequest()
        {
            this.StatusMessage = "BaaS.Status.RequestingPlayerLogin";
            ChilliConnectManager.AddLoginStep("CreateOrLoginPlayerRequest.RequestStart");

            // Both fields must be non-empty; an email without a password, or the reverse, falls
            // through to the mobile id path.
            if (!string.IsNullOrEmpty(LocalPlayer.Instance.Record.Email) &&
                !string.IsNullOrEmpty(LocalPlayer.Instance.Record.Password))
            {
                this.ContinueWith(new LoginUsingEmailRequest(LocalPlayer.Instance.Record.Email, LocalPlayer.Instance.Record.Password));

                Debug.Log($"Using existing player email: {LocalPlayer.Instance.Record.Email}");

                this.FinishWithMessage("BaaS.Status.UsingExistingPlayer");
            }
            else
            {
                this.ContinueWith(new LoginOrLinkPlayerWithMobileIdRequest());
                Debug.Log("Attempting to login in with mobile id: " + SystemInfo.deviceUniqueIdentifier);
                this.FinishWithMessage(this.StatusMessage);
            }
        }

        #endregion
        #endregion

    }
}
