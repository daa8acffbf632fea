/*
 * Runs the COMPENSATE_PLAYER cloud script with a password and the gem and ticket currency keys,
 * then refreshes the player's currency balances and shows the script's text output. StartRequest
 * builds the parameters and submits the script. On success the handler chains a balance request,
 * finishes with the output as its message and opens an OK box. On failure the handler logs and
 * fails the request.
 */
using System;
using System.Collections.Generic;
using ChilliConnect;
using GarneNia.Platform.BaaS;
using GarneNia.Platform.BaaS.Requests;
using GarneNia.Platform.ChilliConnect;
using GarneNia.Player;
using GarneNia.UI;
using elbeRo;
using elbeRo.Extensions;
using elbeRo.Singleton;
using TapDaqUnity;
using UnityEngine;
using SdkCore;


namespace GarneNia.Platform.BaaS.Requests
{
    /// <summary>
    /// Player Compensation Request.
    /// </summary>
    public class CompensatePlayerRequest : AbstractRequest
    {
        //==================================================       
        #region Init


        public CompensatePlayerRequest(string password)
        {
            this.password = password;
        }

        #endregion


        //==================================================       
        #region Fields

        private string password;

        #endregion


        //==================================================
        #region Methods

  
        protected override void StartRequest()
        {
            Dictionary<string, MultiTypeValue> parameters = new Dictionary<string, MultiTypeValue>();
            // The password is upper-cased with the current culture before sending, so the case the
            // user types does not matter. A null password throws here before any call is made.
            parameters.Add("Password", this.password.ToUpper());
            parameters.Add("GemsCurrencyKey", EconomySettings.Instance.GetGemsCurrencyKeyForChilli());
            parameters.Add("TicketsCurrencyKey", EconomySettings.Instance.GetTicketsCurrencyKeyForChilli());

            RunScriptRequestDesc requestDesc = new RunScriptRequestDesc("COMPENSATE_PLAYER");
            requestDesc.Params = parameters;

            ChilliConnectManager.Sdk.CloudCode.RunScript(
                requestDesc,
                delegate(RunScriptRequest request, RunScriptResponse response)
                {
                    HandleCompensatePlayerResponse(response);
                },
                delegate(RunScriptRequest request, RunScriptError error)
                {
                    HandleCompensatePlayerError(error);
                });
        }


        private void HandleCompensatePlayerResponse(RunScriptResponse response) 
        {
            // The balance refresh is passed to ContinueWith before FinishWithMessage, the same
            // order used by the other requests here that chain a next step.
            this.ContinueWith(new GetPlayerCurrencyBalanceRequest(LocalPlayer.Instance));
            // The script output is read as a string and used as the log line, the finish message
            // and the dialog text.
            string message = response.Output.AsString();

            Debug.Log(message);

            
            this.FinishWithMessage(message);

            MessageUtility.ShowOKMessageBox("Info", message, "Button.Label.OK");
              
        }

        private void HandleCompensatePlayerError(RunScriptError error)
        {
            string err = error.ErrorDescription;


            Debug.LogError(err);
            this.FinishWithError(err);

        }


        #endregion
    }
}
