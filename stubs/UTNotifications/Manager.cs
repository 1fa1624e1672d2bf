// Stand-in for the UTNotifications device notification plugin: scheduled reminders are kept in
// memory (one per id) and logged; nothing reaches a device.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace UTNotifications
{
    public class Manager
    {
        private static readonly Manager instance = new Manager();

        private readonly Dictionary<int, (DateTime Time, string Title, string Text)> scheduled =
            new Dictionary<int, (DateTime Time, string Title, string Text)>();

        static Manager()
        {
            EngineHooks.OnReset += () => instance.scheduled.Clear();
        }

        public static Manager Instance
        {
            get { return instance; }
        }

        /// <summary>For tests: the reminders now scheduled, by id.</summary>
        public IReadOnlyDictionary<int, (DateTime Time, string Title, string Text)> Scheduled
        {
            get { return scheduled; }
        }

        public void Initialize(bool willHandleReceivedNotifications, int startId = 0, bool incrementalId = false)
        {
            Debug.Log("UTNotifications: Initialize");
        }

        /// <summary>Schedules a reminder; one with the same id is replaced.</summary>
        public void ScheduleNotification(DateTime triggerDateTime, string title, string text, int id, IDictionary<string, string> userData = null, string notificationProfile = null)
        {
            scheduled[id] = (triggerDateTime, title, text);
            Debug.Log("UTNotifications: schedule " + id + " at " + triggerDateTime.ToString("yyyy-MM-dd HH:mm:ss") + " " + title + ": " + text);
        }

        public void CancelAllNotifications()
        {
            scheduled.Clear();
            Debug.Log("UTNotifications: cancel all");
        }
    }
}
