/*
 * Asks the CREATE_PLAYER_STARTING_INVENTORY cloud script to create the current player's starting
 * inventory, passing the game's IP name as its only parameter. The success and error callbacks are
 * built as local delegates that close over this request. Success finishes with a message naming
 * the ChilliConnect id, and error finishes with the server's description.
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
using SdkCore;
using TapDaqUnity;
using UnityEngine;

namespace GarneNia.Platform.BaaS.Requests
{
    /// <summary>
    /// Create Player Starting Inventory Request.
    /// </summary>
    public sealed class CreatePlayerStartingInventoryRequest : AbstractRequest
    {
        protected override void StartRequest()
        {
            this.StatusMessage = "BaaS.Status.CreatingNewPlayerInventory";

            Action<RunScriptRequest, RunScriptResponse> onSuccess = delegate(RunScriptRequest request, RunScriptResponse response)
                {
                    string message = $"Player starting inventory created with ChilliConnectId: {ChilliConnectManager.ChilliConnectId}";

                    Debug.Log(message);

                    this.FinishWithMessage(message);
                };

            // Unlike the success path, the error path writes nothing to the console; the text
            // reaches the caller only through FinishWithError.
            Action<RunScriptRequest, RunScriptError> onError = delegate(RunScriptRequest request, RunScriptError error)
                {
                    string err = $"An error occurred while creating a new player: {error.ErrorDescription}";

                    this.FinishWithError(err);
                };

            RunScriptRequestDesc requestDesc = new RunScriptRequestDesc("CREATE_PLAYER_STARTING_INVENTORY");
            requestDesc.Params = new Dictionary<string, MultiTypeValue>()
            {
                { "IPName", GameSettings.Instance.IPName }
            };

            ChilliConnectManager.Sdk.CloudCode.RunScript(requestDesc, onSuccess, onError);
        }
    }
}
