/*
 * Loads the episode metadata of one story from the ChilliConnect catalog one page at a time and
 * adds the definitions to the economy settings. Each episode that resolves is attached to the
 * story the request was created for. The story object is carried from page to page, and a request
 * for the next page is chained while the total shows that more definitions remain.
 */
using ChilliConnect;
using GarneNia.Platform.ChilliConnect;
using GarneNia.Platform.Data;
using System.Collections.Generic;

namespace GarneNia.Platform.BaaS.Requests
{
    public sealed class GetStoryEpisodesMetadataRequest : AbstractRequest
    {
        /// <summary>
        /// The story supplies the Name used as a tag and receives every episode found; the page
        /// defaults to 1.
        /// </summary>
        public GetStoryEpisodesMetadataRequest(StoryMetadata storyMetadata, int page = 1)
        {
            StoryMetadata = storyMetadata;
            Page = page;
        }

        private int Page { get; set; }
        private StoryMetadata StoryMetadata { get; set; }

        protected override void StartRequest()
        {
            RequestEpisodeMetadataDefinitions();
        }

        private void RequestEpisodeMetadataDefinitions()
        {
            UnityEngine.Debug.Log("Requesting episode metadata custom types.");

            StatusMessage = "BaaS.Status.RequestingEpisodeMetadataCustomTypes";
            var desc = new GetCustomDefinitionsRequestDesc("EPISODE_METADATA");
            // Episodes are matched to the story by its Name tag together with the episode tag.
            desc.Tags = new List<string>() { StoryMetadata.Name, "episode" };
            desc.Page = Page;

            var sdk = ChilliConnectManager.Sdk;
            sdk.Catalog.GetCustomDefinitions(desc,
                                           (GetCustomDefinitionsRequest request, GetCustomDefinitionsResponse response) =>
                                           {
                                               HandleGetEpisodeMetadataResponse(response);
                                           },
                                           (GetCustomDefinitionsRequest request, GetCustomDefinitionsError error) =>
                                           {
                                               HandleGetEpisodeMetadataError(error);
                                           });
        }

        private void HandleGetEpisodeMetadataResponse(GetCustomDefinitionsResponse response)
        {
            EconomySettings.Instance.AddMetadata(response.Items);

            // Same paging rule as the story request: with Total 25 and PageSize 10, pages 1 and 2
            // each chain the next page, and page 3 stops because 25 is not above 30.
            if (response.Total > response.Page * response.PageSize)
            {
                ContinueWith(new GetStoryEpisodesMetadataRequest(StoryMetadata, Page + 1));
            }

            foreach (CustomDefinition customDefinition in response.Items)
            {
                EpisodeMetadata episodeMetadata = EconomySettings.Instance.GetMetadata<EpisodeMetadata>(customDefinition.Key);

                // Keys that do not resolve to EpisodeMetadata are skipped and not added to the
                // story.
                if (episodeMetadata != null)
                {
                    StoryMetadata.AddEpisode(episodeMetadata);
                }
            }

            string msg = "Episode metadata custom types request successful. Custom Types received!";
            UnityEngine.Debug.Log(msg);
            FinishWithMessage(msg);
        }

        private void HandleGetEpisodeMetadataError(GetCustomDefinitionsError error)
        {
            UnityEngine.Debug.LogError(error.ErrorDescription);
            FinishWithError(error.ErrorDescription);
        }
    }
}
