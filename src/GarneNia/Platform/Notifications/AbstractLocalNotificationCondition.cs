/*
 * Base asset for a condition that gates a local notification. Subclasses implement IsValid. The
 * link back to the owning LocalNotificationSettings can be set only in the editor outside play
 * mode; otherwise the setter throws EditorOnlyException.
 */
using elbeRo.Attributes;
using elbeRo.Exceptions;
using UnityEngine;

namespace GarneNia.Platform.Notifications
{
    /// <summary>
    /// Abstract class representing a notification condition.
    /// </summary>
    public abstract class AbstractLocalNotificationCondition : ScriptableObject, ILocalNotificationCondition
    {
        [SerializeField]
        [HideInInspector]
        private LocalNotificationSettings notification;
        public LocalNotificationSettings Notification
        {
            get { return this.notification; }
            set
            {
                if (!Application.isEditor || Application.isPlaying)
                {
                    throw new EditorOnlyException();
                }

                this.notification = value;
            }
        }

        protected virtual void OnEnable()
        {
            // Keeps the condition out of the hierarchy view.
            hideFlags = HideFlags.HideInHierarchy;
        }


        public abstract bool IsValid();
    }
}
