using UnityEngine;
using System;
using Common;

/// <summary>
/// Row of the my-friends list; also shows whether the friend is online or how long ago they left.
/// </summary>
public class MyFriendItem : FriendItemBase
{
    public override void InitData(structDefine.playerInfo pInfo)
    {
        base.InitData(pInfo);
        ShowState();
    }

    /// <summary>
    /// Online/offline push: going offline is stamped with the current time, as deal_recv does for
    /// the cached player.
    /// </summary>
    public void SetOnlineTime(bool b)
    {
        info.isOnLine = b;
        if (!b)
            info.offLineTime = COM.getTimeStamp();
        ShowState();
    }

    void ShowState()
    {
        transform.Find("State").GetComponent<UILabel>().text = info.isOnLine ? "在线" : COM.offLineTime(info.offLineTime);
    }
}
