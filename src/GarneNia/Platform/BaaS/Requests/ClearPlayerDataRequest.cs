/*
 * Overwrites the player's stored record on the ChilliConnect cloud data service by sending a null
 * value under the player record key, then finishes at once.
 */
using ChilliConnect;
using GarneNia.Platform.BaaS;
using GarneNia.Platform.BaaS.Requests;
using GarneNia.Platform.ChilliConnect;
using GarneNia.Player;
using elbeRo;
using elbeRo.Extensions;
using elbeRo.Singleton;
using SdkCore;
using GarneNia.UI;
using TapDaqUnity;
using UnityEngine;

namespace GarneNia.Platform.BaaS.Requests
{
    /// <summary>
    ///  Clear Player Data Request.
    /// </summary>
    public sealed class ClearPlayerDataRequest : AbstractRequest
    {
        //==================================================       
        #region Constants

        private const string playerRecordKey = "PLAYER_RECORD";

        #endregion


        //==================================================       
        #region Init

        public ClearPlayerDataRequest()
        {}

        #endregion


   
  
        //==================================================
        #region Methods


        protected override void StartRequest()
        {
            this.ClearPlayerData();
        }


        private void ClearPlayerData()
        {
            // The descriptor carries the record key with a null value in place of player data.
            SetPlayerDataRequestDesc setPlayerDataRequestDesc = new SetPlayerDataRequestDesc(playerRecordKey, null);
            
            ChilliConnectSdk sdk = ChilliConnect.ChilliConnectManager.Sdk;
            // Both callbacks are null, so no reply is awaited. The request finishes right after
            // the call is issued, with an empty message, whatever the server does.
            sdk.CloudData.SetPlayerData(setPlayerDataRequestDesc, null, null);
            

           
            this.FinishWithMessage(string.Empty);
        }

        #endregion

    }
}
