/*
 * Deletes the player's cloud data stored under a fixed key through the ChilliConnect SDK, then
 * ends the request with success or failure. StartRequest hands off to DeletePlayerData, and each
 * of its two callbacks routes to one handler that logs and then finishes the request.
 */
using ChilliConnect;
using GarneNia.Platform.ChilliConnect;

namespace GarneNia.Platform.BaaS.Requests
{
    public sealed class DeletePlayerDataRequest : AbstractRequest
    {
        /// <summary>
        /// Key of the cloud data entry to remove; every instance deletes this same entry, so the
        /// constructor takes no arguments.
        /// </summary>
        private const string playerRecordKey = "PLAYER_RECORD";

        public DeletePlayerDataRequest() { }

        protected override void StartRequest()
        {
            DeletePlayerData();
        }

        private void DeletePlayerData()
        {
            var desc = new DeletePlayerDataRequestDesc(playerRecordKey);

            var sdk = ChilliConnectManager.Sdk;
            // The call returns at once, and the request finishes only when one of these callbacks
            // runs; both callbacks ignore the SDK's own request object.
            sdk.CloudData.DeletePlayerData(desc,
                                           (global::ChilliConnect.DeletePlayerDataRequest request) =>
                                           {
                                               HandleDeletePlayerDataSuccess();
                                           },
                                           (global::ChilliConnect.DeletePlayerDataRequest request, DeletePlayerDataError error) =>
                                           {
                                               HandleDeletePlayerDataError(error);
                                           });
        }

        private void HandleDeletePlayerDataSuccess()
        {
            string message = "Player data deleted successfully!";
            UnityEngine.Debug.Log(message);
            FinishWithMessage(message);
        }

        private void HandleDeletePlayerDataError(DeletePlayerDataError error)
        {
            // The message includes the SDK's error description, so the same text goes to the log
            // and to the failure.
            string message = "An error occurred while deleting player data: " + error.ErrorDescription;
            UnityEngine.Debug.Log(message);
            FinishWithError(message);
        }
    }
}
