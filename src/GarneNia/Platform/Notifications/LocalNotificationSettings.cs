/*
 * Asset describing one local notification: localized title and message, a delay, an optional fixed
 * time of day and a list of gating conditions. GetSecondsFromNow turns these into a delay in
 * seconds. IsValid passes only when every non-null condition passes.
 */
using System;
using System.Collections.Generic;
using elbeRo.Database;
using elbeRo.Attributes;
using UnityEngine;

namespace GarneNia.Platform.Notifications
{
    public sealed class LocalNotificationSettings : IdAsset
    {
        [SerializeField]
        [LocalizedString]
        [HideInInspector]
        private string title;

        [SerializeField]
        [LocalizedString]
        [HideInInspector]
        private string message;

        [SerializeField]
        [TimeSpan]
        private float time;

        public TimeSpan TimeSpan { get { return TimeSpan.FromSeconds(time); } }

        [SerializeField]
        private bool repeating;

        [SerializeField]
        [TimeOfDay]
        [HideInInspector]
        private int timeOfDay = 61200; //60*60*17 = 17:00 LocalTime = 61200

        [SerializeField]
        private bool customTimeOfDay;

        [SerializeField]
        [HideInInspector]
        private List<AbstractLocalNotificationCondition> conditions;


        //getters
        public string Title { get { return title; } }
        public string Message { get { return message; } }
        public bool Repeating { get { return repeating; } }
        public int TimeOfDay { get { return timeOfDay; } }
        public bool UseCustomTimeOfDay { get { return customTimeOfDay; } }

        private void OnEnable()
        {
            // Assets created before the list was serialized get an empty list, so the lookups
            // below never see null.
            if (conditions == null)
            {
                conditions = new List<AbstractLocalNotificationCondition>();
            }
        }

        /// <summary>
        /// Without a custom time of day, it returns the delay truncated to whole seconds. With one,
        /// it moves to the day reached after the delay and returns the time until timeOfDay on that
        /// day. For example, at 10:00 with a one-day delay and 17:00 set, the target is tomorrow
        /// 17:00, giving 111600. With no delay and the time already past 17:00, the result is
        /// negative.
        /// </summary>
        public long GetSecondsFromNow()
        {
            if (customTimeOfDay)
            {
                DateTime date = (DateTime.Now + TimeSpan).Date;
                TimeSpan timeOfDaySpan = System.TimeSpan.FromSeconds(timeOfDay);
                DateTime dateTimeTarget = date + timeOfDaySpan;
                return (long)(dateTimeTarget - DateTime.Now).TotalSeconds;
            }

            return (long)time;
        }

        #region Conditions
        public AbstractLocalNotificationCondition GetConditionAt(int index)
        {
            return conditions[index];
        }

        /// <summary>
        /// Returns the first live condition assignable to T, or null when none matches.
        /// </summary>
        public T GetCondition<T>() where T : class, ILocalNotificationCondition
        {
            for (int i = 0, count = conditions.Count; i < count; i++)
            {
                AbstractLocalNotificationCondition condition = conditions[i];
                if (condition && typeof(T).IsAssignableFrom(condition.GetType()))
                {
                    return condition as T;
                }
            }
            return null;
        }

        public AbstractLocalNotificationCondition GetCondition(Type type)
        {
            for (int i = 0, count = conditions.Count; i < count; i++)
            {
                AbstractLocalNotificationCondition condition = conditions[i];
                if (condition && type.IsAssignableFrom(condition.GetType()))
                {
                    return condition;
                }
            }
            return null;
        }

        public void Getconditions<T>(IList<T> results) where T : class, ILocalNotificationCondition
        {
            for (int i = 0, count = conditions.Count; i < count; i++)
            {
                AbstractLocalNotificationCondition condition = conditions[i];
                if (condition && condition is T)
                {
                    results.Add(condition as T);
                }
            }
        }

        public void Getconditions(IList<ILocalNotificationCondition> results, Type type)
        {
            for (int i = 0, count = conditions.Count; i < count; i++)
            {
                AbstractLocalNotificationCondition condition = conditions[i];
                if (condition && type.IsAssignableFrom(condition.GetType()))
                {
                    results.Add(condition);
                }
            }
        }

        public ILocalNotificationCondition[] Getconditions()
        {
            return conditions.ToArray();
        }

        public int GetConditionCount()
        {
            return conditions.Count;
        }

        /// <summary>
        /// Null entries are skipped, and an empty list counts as valid.
        /// </summary>
        public bool IsValid()
        {
            for (int i = 0; i < conditions.Count; i++)
            {
                if (conditions[i] && !conditions[i].IsValid())
                {
                    return false;
                }
            }
            return true;
        }
        #endregion
    }
}
