/*
 * Bridges to an Android Java class through Unity's AndroidJavaClass wrapper to schedule and clear
 * local notifications. Each call builds a fresh class handle and invokes one static method on it.
 */
using UnityEngine;

class LocalNotification
{
    public enum NotificationExecuteMode
    {
        //可以启动不精确闹钟 影响不大的比如消息通知
        Inexact,
        //可以启动精确闹钟 推荐使用该模式
        Exact,
        //启动精确闹钟在 低功耗模式下 重要的比如闹钟
        ExactAndAllowWhileIdle
    }
    /// <summary>
    /// 推送
    /// </summary>
    public static void SendNotification(int id, int delay, string title, string message, bool pIsDailyLoop)
    {
        AndroidJavaClass pUnityNotificationManager = new AndroidJavaClass("com.elteria.ssgj.LocalPush");
        if (pUnityNotificationManager != null)
            pUnityNotificationManager.CallStatic("ShowNotification", id, "ssgj", title, message, delay, pIsDailyLoop);
    }

    /// <summary>
    /// 清空推送
    /// </summary>
    public static void CancelNotification()
    {
        AndroidJavaClass pUnityNotificationManager = new AndroidJavaClass("com.elteria.ssgj.LocalPush");
        if (pUnityNotificationManager != null)
            pUnityNotificationManager.CallStatic("ClearNotification");
    }
}
