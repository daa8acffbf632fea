/*
 * Asks a ChilliConnect cloud-code script to lock one episode item for the player, then checks the
 * script's answer. The constructor keeps only the ItemID of the given inventory item. LockEpisode
 * sends that ID as the EpisodeItemID parameter to the LOCK_EPISODE script through
 * CloudCode.RunScript. The lock counts as done only when the script output echoes the same ItemID;
 * a GetPlayerInventoryRequest is then chained. Any other output, or a script error, finishes with
 * an error.
 */
using ChilliConnect;
using GarneNia.Platform.ChilliConnect;
using GarneNia.Player;
using SdkCore;
using System.Collections.Generic;
using GarneNia.Platform.Data;
using UnityEngine;

namespace GarneNia.Platform.BaaS.Requests
{
    public sealed class LockEpisodeRequest : AbstractPlayerRequest
    {
        public LockEpisodeRequest( IPlayer player, EpisodePlayerInventoryItem episodePlayerInventoryItem )
            : base( player )
        {
            ItemID = episodePlayerInventoryItem.ItemID;
        }

        private string ItemID
        {
            get;
            set;
        }

        protected override void StartRequest()
        {
            LockEpisode();
        }

        public void LockEpisode()
        {
            Dictionary<string, MultiTypeValue> scriptParams = new Dictionary<string, MultiTypeValue>();
            // The string is implicitly converted to MultiTypeValue to fit the parameter
            // dictionary.
            scriptParams.Add( "EpisodeItemID", ItemID );

            RunScriptRequestDesc request = new RunScriptRequestDesc( "LOCK_EPISODE" );
            request.Params = scriptParams;

            ChilliConnectManager.Sdk.CloudCode.RunScript( request,
            ( RunScriptRequest scriptRequest, RunScriptResponse response ) =>
            {
                HandleLockEpisodeResponse( response );
            },
            ( RunScriptRequest scriptRequest, RunScriptError error ) =>
            {
                HandleLockEpisodeError( error );
            } );
        }

        private void HandleLockEpisodeResponse( RunScriptResponse response )
        {
            MultiTypeDictionary resultDict = response.Output.AsDictionary();
            // Example: a requested ItemID "ep1" with output {ItemID: "ep1"} succeeds. A null
            // dictionary, output without the key, an empty ItemID, or {ItemID: "ep2"} all fall
            // through to the error below.
            if ( resultDict != null && resultDict.ContainsKey( "ItemID" ) )
            {
                string itemId = resultDict.GetString( "ItemID" );
                if ( !string.IsNullOrEmpty( itemId ) && itemId == ItemID )
                {
                    ContinueWith( new GetPlayerInventoryRequest( Player ) );

                    string message = "Episode locked: " + ItemID;
                    Debug.Log( message );

                    FinishWithMessage( message );
                    return;
                }
            }

            string errorMessage = "The episode was not locked: " + ItemID;
            Debug.LogError( errorMessage );

            FinishWithError( errorMessage );
        }

        private void HandleLockEpisodeError( RunScriptError error )
        {
            string errorMessage = error.ErrorDescription;
            Debug.LogError( errorMessage );

            FinishWithError( errorMessage );
        }
    }
}
