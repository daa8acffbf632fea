/*
 * Links the current Facebook login to the ChilliConnect player account. LinkFacebookAccount takes
 * the token string from Facebook's current access token and sends it in a
 * LinkFacebookAccountRequestDesc. The SDK's success and error lambdas route to the two handlers.
 * On success the manager's IsLinkedToFacebook flag is set, a FacebookLinkChangedEvent carrying
 * this request is broadcast, and the request finishes. On error the description is logged and used
 * as the finishing message.
 */
using ChilliConnect;
using Facebook.Unity;
using GarneNia.Platform.BaaS.Requests.Events;
using GarneNia.Platform.ChilliConnect;
using elbeRo.EventSystems;
using UnityEngine;

namespace GarneNia.Platform.BaaS.Requests
{
    public sealed class LinkFacebookAccountRequest : AbstractRequest
    {
        public LinkFacebookAccountRequest()
        {
        }

        protected override void StartRequest()
        {
            LinkFacebookAccount();
        }

        public void LinkFacebookAccount()
        {
            // AccessToken.CurrentAccessToken is dereferenced directly, so a Facebook login must
            // already exist when this request starts.
            var token = AccessToken.CurrentAccessToken.TokenString;
            LinkFacebookAccountRequestDesc request = new LinkFacebookAccountRequestDesc( token );

            ChilliConnectSdk sdk = ChilliConnectManager.Sdk;
            sdk.PlayerAccounts.LinkFacebookAccount( request, ( global::ChilliConnect.LinkFacebookAccountRequest req, LinkFacebookAccountResponse linkResponse ) =>
            {
                HandleLinkFacebookAccountSuccess( linkResponse );
            },
            ( global::ChilliConnect.LinkFacebookAccountRequest req, LinkFacebookAccountError linkError ) =>
            {
                HandleLinkFacebookAccountError( linkError );
            } );
        }

        private void HandleLinkFacebookAccountSuccess( LinkFacebookAccountResponse respronse )
        {
            ChilliConnectManager.IsLinkedToFacebook = true;

            EventSystem.Instance.SendEvent<FacebookLinkChangedEvent>( @event =>
            {
                @event.Request = this;
                @event.IsFacebookLinked = true;
            } );

            string message = "Facebook account is now linked to ChilliConnect player account";
            Debug.Log( message );

            FinishWithMessage( message );
        }
        private void HandleLinkFacebookAccountError( LinkFacebookAccountError error )
        {
            string errorMessage = error.ErrorDescription;
            Debug.LogError( errorMessage );

            FinishWithMessage( errorMessage );
        }
    }
}
