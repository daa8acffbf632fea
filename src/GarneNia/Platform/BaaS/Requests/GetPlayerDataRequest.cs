/*
 * Fetches the player's cloud data stored under one key from ChilliConnect and turns the result
 * into follow-up work. GetPlayerData sets a status key and passes two lambdas to
 * CloudData.GetPlayerData. The success lambda goes to HandleGetPlayerDataResponse, which chains a
 * GetPlayerDataAttachmentRequest through ContinueWith for each entry that has an attachment. It
 * then broadcasts PlayerDataReceivedEvent and finishes with a status key. The error lambda goes to
 * HandlePlayerDataError, which logs the description and finishes with an error.
 */
using ChilliConnect;
using GarneNia.Platform.BaaS.Requests.Events;
using GarneNia.Platform.ChilliConnect;
using GarneNia.Player;
using elbeRo.EventSystems;
using System.Collections.Generic;
using UnityEngine;

namespace GarneNia.Platform.BaaS.Requests
{
    public sealed class GetPlayerDataRequest : AbstractPlayerRequest
    {
        /// <summary>
        /// This is the only key put into the request list built in GetPlayerData.
        /// </summary>
        private const string playerRecordKey = "PLAYER_RECORD";

        public GetPlayerDataRequest( IPlayer player )
            : base( player )
        {
        }

        protected override void StartRequest()
        {
            GetPlayerData();
        }

        private void GetPlayerData()
        {
            StatusMessage = "BaaS.Status.RequestingPlayerData";

            List<string> keys = new List<string> { playerRecordKey };
            ChilliConnectSdk sdk = ChilliConnectManager.Sdk;
            CloudData cloudData = sdk.CloudData;

            cloudData.GetPlayerData( keys,
                ( global::ChilliConnect.GetPlayerDataRequest request, GetPlayerDataResponse response ) =>
                {
                    HandleGetPlayerDataResponse( response );
                },
                ( global::ChilliConnect.GetPlayerDataRequest request, GetPlayerDataError error ) =>
                {
                    HandlePlayerDataError( error );
                } );
        }

        private void HandleGetPlayerDataResponse( GetPlayerDataResponse response )
        {
            // Spawn download request for each attachment
            for ( int i = 0; i < response.Values.Count; i++ )
            {
                PlayerData playerData = response.Values[ i ];

                // HasAttachment is read through .Value, so every returned entry must carry the
                // flag. For example, two entries where only the second has an attachment chain
                // exactly one attachment request, keyed by that entry's Key.
                if ( playerData.HasAttachment.Value )
                {
                    ContinueWith( new GetPlayerDataAttachmentRequest( Player, playerData.Key ) );
                }
            }

            EventSystem.Instance.SendEvent<PlayerDataReceivedEvent>();

            FinishWithMessage( "BaaS.Status.PlayerDataReceived" );
        }

        private void HandlePlayerDataError( GetPlayerDataError error )
        {
            string errorMessage = "An error occurred while getting player data: " + error.ErrorDescription;
            Debug.LogError( errorMessage );

            FinishWithError( errorMessage );
        }
    }
}
