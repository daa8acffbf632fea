/*
 * Loads the named asset bundles from the URL held in the app metadata and then initializes the
 * runtime databases, reporting progress and status along the way. The work happens in the
 * PerformRequest coroutine rather than StartRequest. It resolves the URL, shuts down previously
 * loaded bundles and databases, and initializes the bundle manager. It then loads each bundle in
 * turn while polling its progress, and finally waits for the databases. Both phases share the
 * progress field, which follows the current bundle's download fraction and then switches to the
 * ratio of initialized databases.
 */
using System;
using System.Collections;
using AssetSystem;
using AssetSystem.AssetBundles;
using GarneNia.Extensions;
using GarneNia.Platform.BaaS;
using elbeRo.Database;
using elbeRo.Extensions;
using UnityEngine;

namespace GarneNia.Platform.BaaS.Requests
{
    /// <summary>
    /// Asset bundle request.
    /// </summary>
    /// <seealso cref="GarneNia.Platform.BaaS.Requests.AbstractRequest" />
    public sealed class AssetBundleRequest : AbstractRequest
    {
        //==================================================       
        #region Init

        /// <summary>
        /// Initializes a new instance of the <see cref="AssetBundleRequest"/> class.
        /// </summary>
        /// <param name="assetBundleNames">The asset bundle names.</param>
        public AssetBundleRequest(params string[] assetBundleNames)
        {
            this.AssetBundleNames = assetBundleNames;
        }



        #endregion


        //==================================================       
        #region Constants
        private class AssetBundleVersion
        {
            public string url;
            public Version version;

       
        }

        private const string bundleKey = "Bundles";
        private const string urlKey = "Url";
        private const string versionKey = "Version";

        #endregion


        //==================================================       
        #region Properties

        public override float Progress
        {
            // Reports 1 once the request is done. Before that it returns the last recorded
            // progress value, which is a download fraction or a database fraction.
            get
            {
                return IsDone ? 1f : progress;
            }
        }

        private string AssetBundleURL { get; set; }

        private string[] AssetBundleNames { get; set; }

        #endregion


        //==================================================       
        #region Variables
        private float progress;
        /// <summary>
        /// Name of the bundle whose download progress is being polled; it is set at the start of
        /// each LoadAssetBundle.
        /// </summary>
        private string currentAssetBundleDownload;
        #endregion


        //==================================================
        #region Methods

        protected override void StartRequest()
        {
        }

        protected override IEnumerator PerformRequest()
        {
            // Cleared first, so missing app metadata or a null bundle metadata leaves an empty URL
            // rather than a stale one from an earlier run.
            this.AssetBundleURL = string.Empty;
            Platform.Data.AppMetadata appMetadata = EconomySettings.Instance.GetMetadata<Platform.Data.AppMetadata>();
            if (appMetadata != null)
            {
                Platform.Data.AssetBundleMetadata metadata = appMetadata.GetApplicationVersionAssetBundleMetadata();
                this.AssetBundleURL = metadata != null ? metadata.Url : string.Empty;
                Debug.Log($"Asset bundle Url: {this.AssetBundleURL}");
            }

            // In the editor the load goes ahead even with an empty URL. On a device an empty URL
            // ends the request with an error, and nothing is unloaded.
            if (Application.isEditor || !string.IsNullOrEmpty (this.AssetBundleURL)) 
            {
                // Existing databases and bundles are torn down before the manager is
                // reinitialized, so running this request again reloads everything.
                this.UnloadAssetBundles();

                yield return this.InitializeAssetBundleManager(this.AssetBundleURL);
                // Bundles load one at a time in the given order. A failed bundle ends the request
                // with its error once the databases are set up from the bundles that loaded.
                yield return this.LoadAssetBundles(this.AssetBundleNames);
                yield return this.InitializeDatabases();

                if (!this.HasError)
                {
                    this.FinishWithMessage("Assets loaded");
                }
            }
            else 
            {
                this.FinishWithError("Assets not found");
            }
        }

        private IEnumerator InitializeAssetBundleManager(string assetBundleURL)
        {
            this.InitializeSourceURL(assetBundleURL);

            var request = AssetBundleManager.Initialize();
            // Initialize may return no operation, and the coroutine only waits when it gets one.
            if (request != null)
            {
                yield return request;
            }
        }

        private IEnumerator LoadAssetBundles(params string[] assetBundleNames)
        {
            AssetManager.Instance.InitializeAssetCaches();

            foreach (string assetBundleName in assetBundleNames)
            {
                yield return this.LoadAssetBundle(assetBundleName);
            }
        }

        private IEnumerator LoadAssetBundle(string assetBundleName) 
        {
            this.currentAssetBundleDownload = assetBundleName;
            this.StatusMessage = "Downloading " + assetBundleName;
            AssetBundleManager.LoadAssetBundle(assetBundleName);

            string downloadError;
            // Polls once per frame until the bundle is available or the manager reports a download
            // error for it.
            while (AssetBundleManager.GetLoadedAssetBundle(assetBundleName, out downloadError) == null && string.IsNullOrEmpty(downloadError))
            {
                // Clamped at zero so a negative reading from the manager is never reported; a
                // reading of 0.4 stays 0.4, while -1 becomes 0.
                this.progress = Math.Max(AssetBundleManager.GetProgress(this.currentAssetBundleDownload), 0f);
                yield return null;
            }

            if (!string.IsNullOrEmpty(downloadError))
            {
                Debug.LogError($"Downloading {assetBundleName} failed.");
                this.FinishWithError(downloadError);
            }
            else
            {
                Debug.Log($"Downloading {assetBundleName} succeeded.");    
            }
        }

        private void UnloadAssetBundles()
        {
            // Shutdown only runs when the databases report initialized, so a first run, or one
            // whose databases never finished, leaves the bundle manager as it is.
            if (RuntimeDatabaseManager.IsInitialized)
            {
                RuntimeDatabaseManager.Shutdown();
                AssetBundleManager.Shutdown();
            }
        }

        private IEnumerator InitializeDatabases() 
        {
            this.StatusMessage = "Performing final setup.  This shouldn't take too long.";
            Debug.Log(this.StatusMessage);
            
            RuntimeDatabaseManager.Initialize();
            
            while (!RuntimeDatabaseManager.IsInitialized)
            {
                // Fraction of databases done; for example, 3 of 4 initialized gives 0.75. The loop
                // yields one frame between readings.
                this.progress = RuntimeDatabaseManager.InitializedDatabaseCount / (float) RuntimeDatabaseManager.DatabaseCount;
                yield return null;
            }
            
            this.StatusMessage = "Setup complete!";
            Debug.Log(this.StatusMessage);
        }

        private void InitializeSourceURL(string url)
        {
            AssetBundleManager.SetSourceAssetBundleURL(url);
        }

        #endregion
    }
}
