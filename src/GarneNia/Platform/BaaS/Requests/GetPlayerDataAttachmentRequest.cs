/*
 * Downloads the player's cloud data attachment under a given key. When the attachment holds a
 * serialized player record, it replaces the player's record with it. The response handler
 * deserializes non-empty text, sets the record and raises an event. The request then finishes with
 * success even if the text was empty or could not be read; only the SDK error callback makes it
 * fail.
 */
using ChilliConnect;
using GarneNia.Platform.BaaS.Requests.Events;
using GarneNia.Platform.ChilliConnect;
using GarneNia.Player;
using elbeRo.EventSystems;
using elbeRo.Serialization;

namespace GarneNia.Platform.BaaS.Requests
{
    public sealed class GetPlayerDataAttachmentRequest : AbstractPlayerRequest
    {
        /// <summary>
        /// Attachment key, passed unchanged to the SDK call.
        /// </summary>
        private string attachmentKey;

        public GetPlayerDataAttachmentRequest(IPlayer player,
                                              string attachmentKey)
            : base(player)
        {
            this.attachmentKey = attachmentKey;
        }

        protected override void StartRequest()
        {
            GetPlayerDataAttachment();
        }

        private void GetPlayerDataAttachment()
        {
            StatusMessage = "BaaS.Status.RequestingPlayerDataAttachment";

            var sdk = ChilliConnectManager.Sdk;
            var cloudData = sdk.CloudData;
            cloudData.GetPlayerDataAttachment(attachmentKey,
                                         (global::ChilliConnect.GetPlayerDataAttachmentRequest request, GetPlayerDataAttachmentResponse response) =>
                                         {
                                             HandleGetPlayerDataAttachmentResponse(response);
                                         },
                                         (global::ChilliConnect.GetPlayerDataAttachmentRequest request, GetPlayerDataAttachmentError error) =>
                                         {
                                             HandlePlayerDataAttachmentError(error);
                                         });
        }

        private void HandleGetPlayerDataAttachmentResponse(GetPlayerDataAttachmentResponse response)
        {
            // A null or empty attachment is treated as nothing stored: no record is set and no
            // event is sent, but the request still succeeds.
            if (!string.IsNullOrEmpty(response.Attachment))
            {
                DeserializePlayerRecord(response.Attachment);
            }

            FinishWithMessage("BaaS.Status.PlayerDataAttachmentReceived");
        }

        private void DeserializePlayerRecord(string jsonString)
        {
            // Deserialization errors are logged and swallowed here, so a corrupt attachment leaves
            // the current record in place and the request still reports success.
            try
            {
                LocalPlayerRecord playerRecord = CustomSerializer.DeserializeFromString<LocalPlayerRecord>(jsonString);

                if (playerRecord != null)
                {
                    Player.SetRecord(playerRecord);
                    // No initializer is passed, so this call does not set the event's Request,
                    // unlike the events sent by the other requests.
                    EventSystem.Instance.SendEvent<PlayerDataAttachmentReceivedEvent>(null);
                }
                else
                {
                    UnityEngine.Debug.LogError("PlayerRecord could not be deserialized from player data attachment.");
                }
            }
            catch (System.Exception ex)
            {
                UnityEngine.Debug.LogException(ex);
            }
        }

        private void HandlePlayerDataAttachmentError(GetPlayerDataAttachmentError error)
        {
            string message = "An error occurred while getting player data: " + error.ErrorDescription;
            UnityEngine.Debug.LogError(message);
            FinishWithError(message);
        }
    }
}
