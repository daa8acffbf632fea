/*
 * Reads the logged-in player's account details from ChilliConnect and passes them on to the game.
 * GetPlayerDetails hands both handler methods straight to PlayerAccounts.GetPlayerDetails. On
 * success the user name, display name and email are first stored on the player's record, then
 * copied into a PlayerDetailsReceivedEvent, and the request finishes with a status key. On failure
 * the description is logged and the request finishes with an error.
 */
using ChilliConnect;
using GarneNia.Platform.BaaS.Requests.Events;
using GarneNia.Platform.ChilliConnect;
using GarneNia.Player;
using elbeRo.EventSystems;
using UnityEngine;

namespace GarneNia.Platform.BaaS.Requests
{
    public sealed class GetPlayerDetailsRequest : AbstractPlayerRequest
    {
        public GetPlayerDetailsRequest( IPlayer player )
            : base( player )
        { }

        protected override void StartRequest()
        {
            GetPlayerDetails();
        }

        private void GetPlayerDetails()
        {
            StatusMessage = "BaaS.Status.RequestingPlayerDetails";

            ChilliConnectSdk sdk = ChilliConnectManager.Sdk;
            sdk.PlayerAccounts.GetPlayerDetails( HandleGetPlayerDetailsResponse, HandleGetPlayerDetailsError );
        }

        private void HandleGetPlayerDetailsResponse( GetPlayerDetailsResponse response )
        {
            // The record is updated before the event is sent, so it already holds the new values
            // when the event goes out.
            Player.Record.SetPlayerDetails( response.UserName, response.DisplayName, response.Email );

            EventSystem.Instance.SendEvent<PlayerDetailsReceivedEvent>( @event =>
            {
                @event.UserName = response.UserName;
                @event.DisplayName = response.DisplayName;
                @event.Email = response.Email;
            } );

            string message = "Player Data received";
            Debug.Log( message );

            FinishWithMessage( "BaaS.Status.PlayerDetailsReceived" );
        }

        private void HandleGetPlayerDetailsError( GetPlayerDetailsError error )
        {
            string errorMessage = "An error occurred while getting the player details: " + error.ErrorDescription;
            Debug.LogError( errorMessage );

            FinishWithError( errorMessage );
        }
    }
}
