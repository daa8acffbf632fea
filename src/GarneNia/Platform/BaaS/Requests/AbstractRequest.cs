/*
 * Base coroutine lifecycle for backend requests. Request sets the status to Pending, raises
 * OnStarted, calls the subclass's StartRequest, and polls each frame until a subclass callback
 * calls FinishWithMessage or FinishWithError. It then runs any child requests queued with
 * ContinueWith, one after another, and raises OnFailed or OnSucceeded. Success or failure is
 * decided by whether an error string is set, not by Status. Progress is 0 while running and 1 at
 * completion.
 */
using System.Collections;
using System.Collections.Generic;
using GarneNia.Debugging;
using GarneNia.Platform.ChilliConnect;
using UnityEngine;
using UnityEngine.Networking;

namespace GarneNia.Platform.BaaS.Requests
{
    public abstract class AbstractRequest : IRequest
    {
        public virtual string StatusMessage
        {
            get => statusMessage;
            protected set
            {
                statusMessage = value;
                // Raised on every assignment, including the null set by FinishWithError.
                if (OnStatusChanged != null)
                    OnStatusChanged.Invoke(this);
            }
        }

        public virtual string Error
        {
            get => error;
        }

        /// <summary>
        /// A request counts as done only when it has left Pending and its child stack is empty.
        /// </summary>
        public virtual bool IsDone => Status != RequestStatus.Pending && childRequests.Count == 0;

        public bool IsPending => Status == RequestStatus.Pending;

        /// <summary>
        /// OnFailed and OnSucceeded follow this, so a FinishWithError call with an empty or null
        /// message leads to OnSucceeded even though Status is Failed.
        /// </summary>
        public bool HasError => !string.IsNullOrEmpty(Error);

        public virtual float Progress { get; private set; }

        public RequestStatus Status { get; protected set; }

        public event RequestCallback OnStarted;
        public event RequestCallback OnSucceeded;
        public event RequestCallback OnFailed;
        public event RequestCallback OnStatusChanged;

        private string statusMessage;
        private string error;

        /// <summary>
        /// Children run last-in first-out: ContinueWith(A) and then ContinueWith(B) runs B before
        /// A.
        /// </summary>
        private Stack<IRequest> childRequests = new Stack<IRequest>();

        protected AbstractRequest()
        {
        }

        public virtual IEnumerator Request()
        {
            Progress = 0;
            Status = RequestStatus.Pending;

            CallRequestStartedCallback();

            // Children start only after the subclass has finished its own work, and the outcome
            // callbacks fire after all children.
            yield return PerformRequest();

            if (childRequests != null && childRequests.Count > 0)
            {
                yield return RunChildRequests();
            }

            CallRequestCompletedCallbacks();
        }

        protected virtual IEnumerator PerformRequest()
        {
            StartRequest();

            // If StartRequest finishes synchronously, the loop is skipped; if it never finishes,
            // the coroutine waits indefinitely.
            while (Status == RequestStatus.Pending)
            {
                yield return null;
            }
        }

        protected abstract void StartRequest();

        private void CallRequestStartedCallback()
        {
            if (OnStarted != null)
                OnStarted.Invoke(this);
        }

        private void CallRequestCompletedCallbacks()
        {
            Progress = 1;

            if (HasError)
            {
                OnFailed?.Invoke(this);
            }
            else
            {
                OnSucceeded?.Invoke(this);
            }
        }

        /// <summary>
        /// Returns the queued request so the caller can attach handlers to it.
        /// </summary>
        public IRequest ContinueWith(IRequest request)
        {
            childRequests.Push(request);
            return request;
        }

        private IEnumerator RunChildRequests()
        {
            if (childRequests != null && childRequests.Count > 0)
            {
                do
                {
                    var childJob = childRequests.Pop();
                    // Each child runs its full lifecycle, including its own children, before the
                    // next one is popped.
                    yield return childJob.Request();
                }
                while (childRequests.Count > 0);
            }
        }

        protected void FinishWithMessage(string message)
        {
            StatusMessage = message;
            Status = RequestStatus.Success;
        }

        protected void FinishWithError(string error)
        {
            // A failure clears any earlier status message, so only Error describes the outcome.
            StatusMessage = null;
            this.error = error;
            Status = RequestStatus.Failed;
        }

        public virtual void Dispose()
        {
            OnStarted = null;
            OnSucceeded = null;
            OnFailed = null;
        }
    }
}
