using UnityEngine;
using System;
using Common;

/// <summary>
/// Tab button of the friend panel. value is whether the tab is open; Toggle shows its highlight and
/// the page its UIToggledObjects lists.
/// </summary>
public class FriendMenu : MonoBehaviour
{
    public bool value;

    public void Toggle(bool b)
    {
        value = b;
        transform.Find("Select").gameObject.SetActive(b);
        UIToggledObjects to = GetComponent<UIToggledObjects>();
        if (to == null)
            return;
        for (int i = 0; i < to.activate.Count; i++)
        {
            if (to.activate[i] != null)
                to.activate[i].SetActive(b);
        }
    }
}
