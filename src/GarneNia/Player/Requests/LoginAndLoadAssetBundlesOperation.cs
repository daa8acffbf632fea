/*
 * Builds the ordered request queue that logs a player in and prepares startup data. The steps run
 * in this order: login, player data, cloud sync, currency balance, details, ticket replenishment,
 * notifications, default asset bundles, then session start. Progress reports the bundle request's
 * own progress while it is pending and falls back to the base value otherwise. When the bundles
 * succeed, every story's episode thumbnails start loading.
 */
using GarneNia.AssetBundles;
using GarneNia.Platform;
using GarneNia.Platform.BaaS.Requests;
using GarneNia.Platform.Data;

namespace GarneNia.Player.Requests {
    public sealed class LoginAndLoadAssetBundlesOperation : AbstractPlayerSyncOperation {
        public LoginAndLoadAssetBundlesOperation(IPlayer player) : base(player) {
        }

        /// <summary>
        /// Null until CreateRequestQueue runs, so until then Progress always uses the base value.
        /// </summary>
        private AssetBundleRequest AssetBundlesRequest { get; set; }
  
        public override float Progress {
            get {
                if (AssetBundlesRequest != null && AssetBundlesRequest.IsPending) {
                    return AssetBundlesRequest.Progress;
                }
                return base.Progress;
            }
        }

        protected override RequestQueue CreateRequestQueue() {
            var queue = new RequestQueue();
            queue.Enqueue(new CreateOrLoginPlayerRequest());
            queue.Enqueue(new GetPlayerDataRequest(this.Player));
            queue.Enqueue(new SynchronizeCloudDataRequest(this.Player, false));
            queue.Enqueue(new GetPlayerCurrencyBalanceRequest(this.Player));
            queue.Enqueue(new GetPlayerDetailsRequest(this.Player));
            queue.Enqueue(new ReplenishCurrencyRequest(this.Player, Currency.Tickets));
            queue.Enqueue(new EnableNotifcationsRequest());
            // The success handler is attached before the request joins the queue, so it is in
            // place before the queue can run it.
            AssetBundlesRequest = new AssetBundleRequest(AssetBundleConsts.DefaultAssetBundleNames);
            AssetBundlesRequest.OnSucceeded += GetAllStartingAssetBundlesRequest_OnSucceeded;
            queue.Enqueue(AssetBundlesRequest);
            queue.Enqueue(new StartSessionRequest());
            return queue;
        }

        private void GetAllStartingAssetBundlesRequest_OnSucceeded(IRequest request) {
            // Each thumbnail load is started without waiting for it, so the handler returns before
            // any image has loaded.
            foreach (StoryMetadata metadata in EconomySettings.Instance.GetAllMetadata<StoryMetadata>()) {
                foreach (EpisodeMetadata episode in metadata.EpisodeMetadata) {
                    episode.LoadThumbnailAsync();
                }
            }
        }
    }
}
