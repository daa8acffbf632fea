/*
 * Sends a batch of metric events to the ChilliConnect Metrics service and turns the SDK's success
 * or error callback into the request's outcome. The constructor copies the caller's events into a
 * private list, and StartRequest submits that list in one AddEvents call. One of the two handlers
 * then logs to the Unity console and closes the request, with a message on success or the error
 * text on failure.
 */
using System.Collections.Generic;
using ChilliConnect;
using GarneNia.Platform.BaaS;
using GarneNia.Platform.BaaS.Requests;
using GarneNia.Platform.ChilliConnect;
using GarneNia.Player;
using UnityEngine;

namespace GarneNia.Platform.BaaS.Requests
{
    /// <summary>
    /// Add events request.
    /// </summary>
    public sealed class AddEventsRequest : AbstractRequest
    {
        //==================================================       
        #region Members

        public const int AddEventsBatchSize = 20;

        

        /// <summary>
        /// Holds metric events.
        /// </summary>
        private List<MetricsEvent> metricEvents = new List<MetricsEvent>(AddEventsBatchSize);
        #endregion


        //==================================================
        #region Methods
        public AddEventsRequest(List<MetricsEvent> inputtedMetricEvents)
        {
            // Copies element by element, so adding to or removing from the caller's list
            // afterwards does not change what is sent. A null list throws here, and an empty one
            // sends an empty batch.
            for (int i = 0, j = inputtedMetricEvents.Count; i < j; i++)
            {
                this.metricEvents.Add(inputtedMetricEvents[i]);
            }
        }



        protected override void StartRequest()
        {
   
            ChilliConnectSdk sdk = ChilliConnectManager.Sdk;

            sdk.Metrics.AddEvents(metricEvents,
                delegate(global::ChilliConnect.AddEventsRequest request) 
                { 
                    HandleAddEventsResponse();
                },
                delegate(global::ChilliConnect.AddEventsRequest request, AddEventsError error)
                {
                    HandleAddEventsError(error);
                });
        }

        private void HandleAddEventsResponse() 
        {
            string message = "Events Tracked.";

            Debug.Log(message);

            this.FinishWithMessage(message);
        }

        private void HandleAddEventsError(AddEventsError error)
        {
            string err = error.ErrorDescription;


            Debug.LogError(err);
            this.FinishWithError(err);

        }


        #endregion
    }
}
