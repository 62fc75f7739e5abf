using UnityEngine;
using System;
using Common;

/// <summary>
/// Row of the friend-requests list, with agree and refuse buttons reporting the asker's id.
/// </summary>
public class ApplyFriendItem : FriendItemBase
{
    public Action<uint> AgreeFunc;
    public Action<uint> RefuseFunc;

    protected override void Awake()
    {
        base.Awake();
        UIEventListener.Get(transform.Find("Btn_Agree")).SetHande(AgreeClick);
        UIEventListener.Get(transform.Find("Btn_Refuse")).SetHande(RefuseClick);
    }

    void AgreeClick(GameObject go, params object[] _params)
    {
        if (AgreeFunc != null && info != null)
            AgreeFunc(info.id);
    }

    void RefuseClick(GameObject go, params object[] _params)
    {
        if (RefuseFunc != null && info != null)
            RefuseFunc(info.id);
    }
}
