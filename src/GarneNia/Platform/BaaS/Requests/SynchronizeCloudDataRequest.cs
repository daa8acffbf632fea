/*
 * Refreshes the locally cached economy data when the ChilliConnect economy version differs from
 * the saved one. In that case StartRequest chains eight catalog and player requests; either way it
 * finishes at once. The success handler registered in the constructor then writes the server
 * version into the economy settings and saves them. Optionally, episode thumbnails load once the
 * story metadata request succeeds.
 */
using ChilliConnect;
using GarneNia.Platform.ChilliConnect;
using GarneNia.Platform.Data;
using GarneNia.Player;

namespace GarneNia.Platform.BaaS.Requests
{
    public class SynchronizeCloudDataRequest : AbstractPlayerRequest
    {
        /// <summary>
        /// When true, a handler on the stories request starts the thumbnail loads.
        /// </summary>
        private bool loadThumbnails;

        public SynchronizeCloudDataRequest(IPlayer player, bool loadThumbnails = false) : base(player)
        {
			this.loadThumbnails = loadThumbnails;
            // Subscribed in the constructor, so each instance saves the new version on its own
            // success.
            OnSucceeded += SynchronizeEconomyRequest_OnSucceeded;
        }

        protected override void StartRequest()
        {
            // Equal versions mean the cache is current: nothing is chained, and the request just
            // finishes with its message.
            if (ChilliConnectManager.ChilliConnectEconomyVersion != EconomySettings.Instance.Version)
            {
                GetStoriesMetadataRequest getStoriesMetadataRequest = new GetStoriesMetadataRequest();

                if (loadThumbnails)
                {
                    getStoriesMetadataRequest.OnSucceeded += GetStoriesRequest_OnSucceeded;
                }

				ContinueWith(new GetPremiumChoicesMetadata());
				ContinueWith(getStoriesMetadataRequest);
                ContinueWith(new GetMetaDefinitionsRequest());
                ContinueWith(new GetRealMoneyPurchaseRequest(Player));
                ContinueWith(new GetVirtualPurchaseRequest());
                // The inventory request uses LocalPlayer.Instance, not the Player given to this
                // request.
                ContinueWith(new GetPlayerInventoryRequest(LocalPlayer.Instance));
                ContinueWith(new GetInventoryDefinitionsRequest());
                ContinueWith(new GetCurrencyDefinitionsRequest());
            }

            FinishWithMessage("Cloud data updating");
        }

        private void GetStoriesRequest_OnSucceeded(IRequest request)
        {
            // Walks every stored story and starts an async thumbnail load for each episode
            // attached to it at that moment.
            var storiesMetadata = EconomySettings.Instance.GetAllMetadata<StoryMetadata>();
            foreach (StoryMetadata storyMetadata in storiesMetadata)
            {
                foreach (EpisodeMetadata episode in storyMetadata.EpisodeMetadata)
                {
                    episode.LoadThumbnailAsync();
                }
            }
        }

        private void SynchronizeEconomyRequest_OnSucceeded(IRequest request)
        {
            // Checked again so that the version is written and saved only when it still differs,
            // which avoids a needless Save.
            if (ChilliConnectManager.ChilliConnectEconomyVersion != EconomySettings.Instance.Version)
            {
                EconomySettings.Instance.Version = ChilliConnectManager.ChilliConnectEconomyVersion;
                EconomySettings.Instance.Save();
            }
        }
    }
}
