/*
 * Records a metrics event of a given type with string parameters through the ChilliConnect SDK.
 * The request finishes successfully with a fixed message, or fails with the SDK's error
 * description, which is logged as an error.
 */
using System.Collections.Generic;
using GarneNia.Platform.ChilliConnect;
using UnityEngine;
using elbeRo.Platform;
using ChilliConnect;

namespace GarneNia.Platform.BaaS.Requests
{
    public sealed class AddEventRequest : AbstractRequest
    {
        private string type;
        /// <summary>
        /// The caller's dictionary is held by reference, so changes made before StartRequest runs
        /// are included in the event.
        /// </summary>
        private IDictionary<string, string> parameters;

        public AddEventRequest(string type, IDictionary<string, string> parameters) : base()
        {
            this.type = type;
            this.parameters = parameters;
        }

        protected override void StartRequest()
        {
            AddEvent();
        }

        private void AddEvent()
        {
            AddEventRequestDesc desc = new AddEventRequestDesc(type);
            desc.Parameters = parameters;

            ChilliConnectSdk sdk = ChilliConnectManager.Sdk;
            sdk.Metrics.AddEvent(desc, (global::ChilliConnect.AddEventRequest request) =>
            {
                // The success callback carries no response data, so only a fixed message is
                // reported.
                HandleAddEventResponse();
            }, (global::ChilliConnect.AddEventRequest request, AddEventError error) =>
            {
                HandleAddEventError(error);
            });
        }

        private void HandleAddEventResponse()
        {
            string message = "Event Tracked.";
            Debug.Log(message);

            FinishWithMessage(message);
        }

        private void HandleAddEventError(AddEventError error)
        {
            string message = error.ErrorDescription;
            Debug.LogError(message);

            FinishWithError(message);
        }
    }
}
