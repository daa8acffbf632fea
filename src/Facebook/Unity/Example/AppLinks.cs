using UnityEngine;

namespace Facebook.Unity.Example
{
    /// <summary>
    /// Example usage for Applinks
    /// </summary>
    internal class AppLinks : MenuBase
    {
        /// <summary>
        /// The GUI for Applinks
        /// </summary>
        protected override void GetGui()
        {
            // Get AppLink
            if (this.Button("Get App Link"))
            {
                FB.GetAppLink(this.HandleResult);
            }

            // Deferred app link data is only fetched through FB.Mobile, so this button appears
            // only on mobile platforms.
            if (Constants.IsMobile)
            {
                if (this.Button("Fetch Deferred App Link"))
                {
                    FB.Mobile.FetchDeferredAppLinkData(this.HandleResult);
                }
            }
        }
    }
}
