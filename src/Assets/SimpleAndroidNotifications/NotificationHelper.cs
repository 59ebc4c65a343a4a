/*
 * On Start, cancels pending notifications and schedules three reminders from the first entry of
 * ThreeDays, OneWeek and OneMonth. The delay in seconds for each is the integer value of its
 * NotificationType. Both AddNotification overloads send with the app icon, a fixed orange tint and
 * a bell icon, differing only in how the delay is given.
 */
using UnityEngine;
using System;

namespace Assets.SimpleAndroidNotifications
{
	public class NotificationHelper : MonoBehaviour
    {
        public MessageStruct[] ThreeDays;
        public MessageStruct[] OneWeek;
        public MessageStruct[] OneMonth;
        public MessageStruct DailyReward;
        public string LocalMessage;

        void Start()
		{
            Prepare();
        }

        void Prepare()
		{
			CancelAll();

            // Each array needs at least one element, or the index throws before any reminder is
            // scheduled.
            AddNotification(ThreeDays[0] , NotificationType.ThreeDays);
            AddNotification(OneWeek[0]   , NotificationType.OneWeek);
            AddNotification(OneMonth[0]  , NotificationType.OneMonth);
        }

        public void AddNotification(MessageStruct notifications,NotificationType type)
        {
            NotificationManager.SendWithAppIcon(TimeSpan.FromSeconds((int)type), notifications.Title, notifications.Message, new Color(1f, 0.3f, 0.15f), NotificationIcon.Bell);
        }
        public void AddNotification(MessageStruct notifications,double fromSeconds)
        {
            NotificationManager.SendWithAppIcon(TimeSpan.FromSeconds(fromSeconds), notifications.Title, notifications.Message, new Color(1f, 0.3f, 0.15f), NotificationIcon.Bell);
        }

        public void CancelAll()
		{
			NotificationManager.CancelAll();
        }
    }
}
