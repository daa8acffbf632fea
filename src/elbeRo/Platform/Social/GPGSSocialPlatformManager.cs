/*
 * Sets up Google Play Games as the social platform. Initialize runs the base setup, then
 * initializes and activates Play Games with the default client configuration. It then either
 * starts authentication or, if a user is already signed in, reports success at once.
 */
namespace elbeRo.Platform.Social
{
    public class GPGSSocialPlatformManager : AbstractSocialPlatformManager
    {
        public GPGSSocialPlatformManager()
        {
        }

        /// <summary>
        /// Looks the type up by its assembly-qualified name at runtime, and Type.GetType returns
        /// null when that type cannot be resolved.
        /// </summary>
        static System.Type GetPlayGamesPlatformType()
        {
            return System.Type.GetType("GooglePlayGames.PlayGamesPlatform,Assembly-CSharp");
        }

        public override void Initialize(Achievements.IAchievementsManager manager, SocialSettings settings, System.Action<bool> onSuccess)
        {
            Initialize(manager, settings);
            UnityEngine.Debug.Log("GPGS: initialize");
            GooglePlayGames.PlayGamesPlatform.InitializeInstance(GooglePlayGames.BasicApi.PlayGamesClientConfiguration.DefaultConfiguration);
            GooglePlayGames.PlayGamesPlatform.Activate();

            // onSuccess is handed to Authenticate here, so it is only reported once sign-in
            // finishes.
            if (!IsUserAuthenticated) {
                Authenticate(onSuccess);
            } else {
                // Already signed in: the state is set directly and onSuccess is called with true.
                authenticationState = AbstractSocialPlatformManager.State.Authenticated;
                if (onSuccess != null) onSuccess(true);
            }
        }

        public override void ResetAchievements()
        {
        }
    }
}
