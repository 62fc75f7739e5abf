/*
 * Starts payments through the Android side. The constructor stores the current Unity activity in a
 * static field, and builds an instance of a named activity class if that lookup gives null. Pay
 * calls that Java object's AliPay or WxPay method with the order string.
 */
using Common;
using UnityEngine;

public class SelfPay : Singleton<SelfPay>
{
    private static AndroidJavaObject currentActivity;

    public SelfPay()
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        currentActivity = jc.GetStatic<AndroidJavaObject>("currentActivity");
        if (SelfPay.currentActivity == null)
        {
            SelfPay.currentActivity = new AndroidJavaObject("com.soltevio.soltevio.MainActivity", new object[0]);
        }
    }

    public void Pay(E_PAY_TYPE type, string orderInfo)
    {
        NGUIDebug.Log(new object[] { "开始调用cur" + SelfPay.currentActivity.ToString() });
        if (SelfPay.currentActivity == null)
        {
            NGUIDebug.Log(new object[] { "*******************************************************000" });
        }
        // Any other E_PAY_TYPE value calls nothing.
        if (type == E_PAY_TYPE.Ali)
        {
            SelfPay.currentActivity.Call("AliPay", new object[] { orderInfo });
        }
        else if (type == E_PAY_TYPE.WeXin)
        {
            SelfPay.currentActivity.Call("WxPay", new object[] { orderInfo });
        }
    }
}
