/*
 * Loads story metadata definitions from the ChilliConnect catalog one page at a time and adds them
 * to the economy settings. After each page, if more remain, it chains a request for the next page,
 * carrying this request's page number forward. It also chains one episode request for every item
 * that resolves to a story.
 */
using ChilliConnect;
using GarneNia.Platform.ChilliConnect;
using GarneNia.Platform.Data;
using System.Collections.Generic;

namespace GarneNia.Platform.BaaS.Requests
{
    public sealed class GetStoriesMetadataRequest : AbstractRequest
    {
        /// <summary>
        /// Pages start at 1. The default builds the first request, and this class creates the
        /// requests for later pages.
        /// </summary>
        public GetStoriesMetadataRequest(int page = 1)
        {
            Page = page;
        }

        private int Page { get; set; }

        protected override void StartRequest()
        {
            RequestStoryMetadataDefinitions();
        }

        private void RequestStoryMetadataDefinitions()
        {
            UnityEngine.Debug.Log("Requesting story metadata custom types.");

            StatusMessage = "BaaS.Status.RequestingStoryMetadataCustomTypes";
            // Asks for custom definitions of type SET_METADATA tagged with the game's IPName and
            // with story.
            var desc = new GetCustomDefinitionsRequestDesc("SET_METADATA");
            desc.Tags = new List<string>() { GameSettings.Instance.IPName, "story" };
            desc.Page = Page;

            var sdk = ChilliConnectManager.Sdk;
            sdk.Catalog.GetCustomDefinitions(desc,
                                           (GetCustomDefinitionsRequest request, GetCustomDefinitionsResponse response) =>
                                           {
                                               HandleGetStoryMetadataResponse(response);
                                           },
                                           (GetCustomDefinitionsRequest request, GetCustomDefinitionsError error) =>
                                           {
                                               HandleGetStoryMetadataError(error);
                                           });
        }

        private void HandleGetStoryMetadataResponse(GetCustomDefinitionsResponse response)
        {
            EconomySettings.Instance.AddMetadata(response.Items);

            // More pages remain while Total exceeds the items covered so far. With Total 45 and
            // PageSize 20, page 1 (20) and page 2 (40) each chain another request, but page 3 (60)
            // does not. The next page number comes from this request's Page, while the test uses
            // the response's page.
            if (response.Total > response.Page * response.PageSize)
            {
                ContinueWith(new GetStoriesMetadataRequest(Page + 1));
            }

            foreach (CustomDefinition customDefinition in response.Items)
            {
                // Items that do not resolve to StoryMetadata in the economy settings get no
                // episode request.
                StoryMetadata storyMetadata = EconomySettings.Instance.GetMetadata<StoryMetadata>(customDefinition.Key);

                if (storyMetadata != null)
                {
                    ContinueWith(new GetStoryEpisodesMetadataRequest(storyMetadata));
                }
            }

            string msg = "Story metadata custom types request successful. Custom Types received!";
            UnityEngine.Debug.Log(msg);
            FinishWithMessage(msg);
        }

        private void HandleGetStoryMetadataError(GetCustomDefinitionsError error)
        {
            UnityEngine.Debug.LogError(error.ErrorDescription);
            FinishWithError(error.ErrorDescription);
        }
    }
}
