using UnityEngine;
using System;
using Common;

/// <summary>
/// Row of the suggested-players list. The add button asks once: afterwards it stops taking clicks,
/// as the team list's apply button does.
/// </summary>
public class AddFriendItem : FriendItemBase
{
    public Action<uint> AddFriendFunc;

    protected override void Awake()
    {
        base.Awake();
        UIEventListener.Get(transform.Find("Btn_Add")).SetHande(AddClick);
    }

    void AddClick(GameObject go, params object[] _params)
    {
        go.GetComponent<BoxCollider>().enabled = false;
        if (AddFriendFunc != null && info != null)
            AddFriendFunc(info.id);
    }
}
