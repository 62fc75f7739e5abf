/*
 * Thin static front for LocalNotification: Onece schedules one notification and Cancel clears all
 * of them.
 */
using UnityEngine;

public class LocalNotify
{
    private void Awake()
    {
        CleanNotification(); 
    }

    private static void Notify(string title, string content, int delayTime, bool pIsDailyLoop)
    {
        // Only a positive delay schedules anything, and the call uses id 1 and a repeat flag of
        // false.
        if (delayTime > 0)
        {
            LocalNotification.SendNotification(1, delayTime, title, content, false);
        }
    }
    //清除所有推送
    private static void CleanNotification()
    {
        LocalNotification.CancelNotification();
    }

    public static void Onece(string title, string content, int delayTime, bool pIsDailyLoop = false)
    {
        Notify(title, content, delayTime, pIsDailyLoop);
    }

    public static void Cancel()
    {
        CleanNotification();
    }
}
