/*
 * Chooses how to log the player in and handles the fallbacks when that fails. LoginPlayer makes
 * sure the Facebook SDK is initialised. HandleFacebookInitializedEvent then chains a Facebook
 * login if a Facebook session exists, or otherwise a ChilliConnect credential login. A failed
 * Facebook login falls back to the credential login. A failed credential login chains an
 * IdleRequest and asks the player to sign up or confirm an existing account; sign-up creates a
 * player, logs it in with credentials and opens the sign-up dialog.
 */
using ChilliConnect;
using Facebook.Unity;
using GarneNia.Platform.ChilliConnect;
using GarneNia.Player;
using GarneNia.UI;
using GarneNia.UI.Dialogs;
using elbeRo.Singleton;

namespace GarneNia.Platform.BaaS.Requests
{
    public sealed class LoginPlayerRequest : AbstractRequest
    {
        public LoginPlayerRequest()
        {
        }

        protected override void StartRequest()
        {
            LoginPlayer();
        }

        private void LoginPlayer()
        {
            StatusMessage = "BaaS.Status.LoginPlayer";
            ChilliConnectManager.AddLoginStep( "LoginPlayerRequest.RequestStart - " );
            
            if( FB.IsInitialized == false )
            {
                // FB.Init calls its callback once initialisation completes, so app activation and
                // the login choice wait for it; when the SDK is already initialised they run at
                // once.
                FB.Init( () =>
                {
                    FB.ActivateApp();
                    HandleFacebookInitializedEvent();
                } );
            }
            else
            {
                HandleFacebookInitializedEvent();
            }
        }

        private void HandleFacebookInitializedEvent()
        {
            if ( FB.IsLoggedIn )
            {
                FinishWithMessage( "BaaS.Status.UsingFacebookLogin" );

                LoginPlayerWithFacebookRequest loginRequest = new LoginPlayerWithFacebookRequest();
                // The failure hook is attached before the request is chained, so a failed Facebook
                // login leads to LoginPlayerUsingChilliConnect.
                loginRequest.OnFailed += HandleLoginPlayerWithFacebookRequestFailed;
                ContinueWith( loginRequest );
            }
            else
            {
                LoginPlayerUsingChilliConnect();
            }
        }

        private void HandleLoginPlayerWithFacebookRequestFailed( IRequest request )
        {
            LoginPlayerUsingChilliConnect();
        }

        private void LoginPlayerUsingChilliConnect()
        {
            LoginPlayerWithChilliConnectRequest loginRequest = new LoginPlayerWithChilliConnectRequest();
            loginRequest.OnFailed += LoginRequest_OnFailed;
            ContinueWith( loginRequest );

            FinishWithMessage( "BaaS.Status.UsingChilliConnectLogin" );
        }

        private void LoginRequest_OnFailed( IRequest request )
        {
            ChilliConnectManager.AddLoginStep( "LoginPlayerRequest.LogInWorkaround" );
            // IdleRequest never finishes on its own, and it is chained before the message box is
            // shown.
            ContinueWith( new IdleRequest() );

            MessageUtility.ShowOKCancelMessageBox( "Error", 
                "We're having trouble initialising. To ensure we don't lose your progress, please Sign Up now. If you have already Signed Up or Logged in via Facebook, you can skip this step.",
                "Sign Up", "I Have An Account",
                HandlePlayerSignUp, HandlePlayerWithAccount );
        }

        private void HandlePlayerSignUp()
        {
            // Each step runs only if the previous one reported no error. A failure at either step
            // ends the flow without showing the player any message.
            RequestManager.SendRequest<CreatePlayerRequest>( new CreatePlayerRequest(), request =>
            {
                if ( request.HasError == false )
                {
                    RequestManager.SendRequest<LoginPlayerWithChilliConnectRequest>( new LoginPlayerWithChilliConnectRequest(), loginRequest =>
                    {
                        if ( loginRequest.HasError == false )
                        {
                            MonoBehaviourSingleton<SignUpDialog>.Instance.Show( LocalPlayer.Instance, "Dialog.SignUp.Headline", 
                                () =>
                                {
                                    MessageUtility.ShowOKMessageBox("Info", 
                                        "If you continue to have trouble initialising, please try to reinstall the game. Then log in with these details to restore your progress.",
                                        "Button.Label.OK", null);
                                } );
                        }
                    } );
                }
            } );
        }

        private void HandlePlayerWithAccount()
        {
            MessageUtility.ShowOKMessageBox( "Info", 
                "If you continue to have trouble initialising, please try to reinstall the game. Then log in with these details to restore your progress.",
                "Button.Label.OK", null );
        }
    }
}
