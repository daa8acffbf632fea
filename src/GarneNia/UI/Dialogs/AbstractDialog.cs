/*
 * Base for modal dialogs that start hidden and route close-button clicks, blocker clicks and
 * Escape/Cancel input to the dialog's default action. Data refreshes are deferred: UpdateData only
 * raises a flag, and the next Update runs the subclass's UpdateDataInternal once. Several requests
 * in one frame therefore collapse into one rebuild. Showing and hiding turn interaction off first,
 * and showing wraps the caller's callback so that interaction is turned back on before that
 * callback runs.
 */
using elbeRo.Extensions;
using elbeRo.UI.UGUI;
using elbeRo.UI.Window;
using System;
using UnityEngine;
using UnityEngine.UI;

namespace GarneNia.UI.Dialogs
{
    public abstract class AbstractDialog<T> : AbstractModalDialog<T>
        where T : MonoBehaviour, elbeRo.Singleton.ISingleton, IModalDialog
    {
        [SerializeField, Tooltip("The background, if a widget component is attached it will fade in and out" +
                                 "\nif a box collider is attached it will close the dialog when being  clicked")]
        private GameObject blocker = null;
        [SerializeField]
        protected GameObject closeButton = null;
        
        private bool updateData;

        protected AbstractDialog() {}
        
        protected override void OnAwake()
        {
            base.OnAwake();

            // Starts inactive so the dialog stays hidden until a show call.
            cachedGameObject.SetActiveAndNotifyChildren(false);

            if (closeButton)
            {
                UGUIEventListener.Get(closeButton).onPointerClick += HandleCloseButtonClickedEvent;
            }

            if (blocker)
            {
                UGUIEventListener.Get(blocker).onPointerClick += HandleBlockerClickedEvent;
            }
        }

        protected override void Update()
        {
            if (updateData)
            {
                // The flag is cleared before the rebuild, so an UpdateData call made during
                // UpdateDataInternal schedules another rebuild on the next frame instead of being
                // lost.
                updateData = false;
                UpdateDataInternal();
            }

            // Both the Escape key and the Cancel input button count as back, but only when
            // UseBackButton is set.
            if (UnityEngine.Input.GetKeyUp(KeyCode.Escape) || UnityEngine.Input.GetButtonUp("Cancel"))
            {
                if (UseBackButton)
                {
                    HandleEscapeEvent();
                }
            }
        }

        protected override bool ShowInternal(Action onCompleted = null, Action onHide = null)
        {
            // Interaction stays off until the wrapped callback below re-enables it.
            SetInteractable(false);
            return base.ShowInternal(onHide, () =>
            {
                SetInteractable(true);
                if (onCompleted != null)
                {
                    onCompleted();
                }
            });
        }

        public override bool Hide(Action onComplete = null)
        {
            // Interaction is disabled first so no click can reach the dialog while it hides.
            SetInteractable(false);
            return base.Hide(onComplete);
        }

        public sealed override void UpdateData()
        {
            // Only marks the data stale. It is sealed so every subclass goes through the deferred
            // path and puts its rebuild in UpdateDataInternal.
            updateData = true;
        }

        protected virtual void HandleBlockerClickedEvent(GameObject go)
        {
            PerformDefaultAction();
        }

        protected virtual void HandleCloseButtonClickedEvent(GameObject go)
        {
            PerformDefaultAction();
        }

        protected virtual void HandleEscapeEvent()
        {
            // Fakes a pointer click on the close button, so Escape takes the same path as clicking
            // it; without a close button, Escape does nothing here.
            if (closeButton)
            {
                UGUIEventListener.Get(closeButton).OnPointerClick(null);
            }
        }

        protected abstract void UpdateDataInternal();
    }
}
