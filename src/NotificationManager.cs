/*
 * Schedules local reminders through UTNotifications when the app is left and cancels them all at
 * start-up and when focus returns. Pausing or quitting queues up to three notifications with IDs
 * 0–2: a 24-hour reminder, one at bullhorn end if a bullhorn is still running, and a daily-award
 * one at the next noon once the tutorial step is reached. The Windows editor is skipped.
 */
using System;
using UnityEngine;
using UTNotifications;

public class NotificationManager : MonoBehaviour
{
    void Awake()
    {
        if (Application.platform == RuntimePlatform.WindowsEditor)
        {
            return;
        }

        // CancelPush and DoPush repeat the same editor check, so they do not run where Initialize
        // was skipped.
        Manager.Instance.Initialize(true, 0, false);
    }

    void Start()
    {
        CancelPush();
    }

    private void CancelPush()
    {
        if (Application.platform == RuntimePlatform.WindowsEditor)
        {
            return;
        }

        Manager.Instance.CancelAllNotifications();
    }

    void OnApplicationQuit()
    {
        DoPush();
    }

    void OnApplicationPause(bool pause)
    {
        if (pause)
        {
            DoPush();
        }
    }

    void OnApplicationFocus(bool focus)
    {
        if (focus)
        {
            CancelPush();
        }
    }

    private void DoPush()
    {
        if (Application.platform == RuntimePlatform.WindowsEditor)
        {
            return;
        }

        PushLeaveTime();
        PushBullhornEnd();
        PushDailyAward();
    }

    private void PushLeaveTime()
    {
        Manager.Instance.ScheduleNotification(UnbiasedTime.Instance.Now().AddHours(24), "Zoo Town", SingletonTable<LocalizationTable, LocalizationData>.Instance.LocalizationText(2000029), 0, null, "zoo_town");
    }

    private void PushBullhornEnd()
    {
        // No bullhorn reminder is scheduled when CloudEndTime is now or already past.
        if (DateTime.Compare(Singleton<PlayerDataSystem>.Instance.CloudEndTime, UnbiasedTime.Instance.Now()) <= 0)
        {
            return;
        }

        Manager.Instance.ScheduleNotification(Singleton<PlayerDataSystem>.Instance.CloudEndTime, "Zoo Town", SingletonTable<LocalizationTable, LocalizationData>.Instance.LocalizationText(2000051), 1, null, "zoo_town");
    }

    private void PushDailyAward()
    {
        if (Singleton<PlayerDataSystem>.Instance.NoobStep < NoobStep.Step18_1_Open)
        {
            return;
        }

        DateTime now = UnbiasedTime.Instance.Now();
        DateTime today = new DateTime(now.Year, now.Month, now.Day,12,0,0);
        DateTime tomorrow = today.AddDays(1);

        // Targets the next noon: 15:00 gives tomorrow at 12:00, and 08:00 gives today at 12:00.
        if (DateTime.Compare(now, today) >= 0)
        {
            Manager.Instance.ScheduleNotification(tomorrow, "Zoo Town", SingletonTable<LocalizationTable, LocalizationData>.Instance.LocalizationText(2000052), 2, null, "zoo_town");
        }
        else
        {
            Manager.Instance.ScheduleNotification(today, "Zoo Town", SingletonTable<LocalizationTable, LocalizationData>.Instance.LocalizationText(2000052), 2, null, "zoo_town");
        }

    }

    private void TestPush()
    {
        // Three notifications at 20, 40 and 60 seconds, with IDs 3–5 kept apart from the 0–2 used
        // for real reminders.
        Manager.Instance.ScheduleNotification(UnbiasedTime.Instance.Now().AddSeconds(20), "Zoo Town", "1", 3, null, "zoo_town");
        Manager.Instance.ScheduleNotification(UnbiasedTime.Instance.Now().AddSeconds(40), "Zoo Town", "2", 4, null, "zoo_town");
        Manager.Instance.ScheduleNotification(UnbiasedTime.Instance.Now().AddSeconds(60), "Zoo Town", "3", 5, null, "zoo_town");
    }
}
