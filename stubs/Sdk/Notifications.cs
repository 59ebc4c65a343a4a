// Stand-in for the device's local-notification plugin: keeps the scheduled reminders and logs them.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.SimpleAndroidNotifications
{
    public enum NotificationIcon { Bell }

    public class ScheduledNotification
    {
        public TimeSpan Delay;
        public string Title;
    }

    public static class NotificationManager
    {
        /// <summary>What the device holds now, in the order it was scheduled.</summary>
        public static List<ScheduledNotification> Scheduled = new List<ScheduledNotification>();

        public static void SendWithAppIcon(TimeSpan delay, string title, string message, Color smallIconColor, NotificationIcon smallIcon)
        {
            Scheduled.Add(new ScheduledNotification { Delay = delay, Title = title });
            Debug.Log("[notification] scheduled in " + delay + ": " + title + " | " + message);
        }

        public static void CancelAll()
        {
            Debug.Log("[notification] cancel all (" + Scheduled.Count + ")");
            Scheduled.Clear();
        }
    }
}
