/*
 * Forwards clicks on its button to GuideMgr, together with the guide steps in guideInfoList. Start
 * subscribes to a UIEventListener on the same GameObject, if one exists at that moment, and
 * OnDestroy unsubscribes.
 */
using System.Collections.Generic;
using UnityEngine;
using Common;

public class BtnGuide : MonoBehaviour
{
    public List<GuideInfo> guideInfoList = new List<GuideInfo>();

    void Start()
    {
        UIEventListener ul = GetComponent<UIEventListener>();
        if (ul != null)
        {
            ul.onClick += BtnClick;
        }
    }

    void OnDestroy()
    {
        UIEventListener ul = GetComponent<UIEventListener>();
        if (ul != null)
        {
            ul.onClick -= BtnClick;
        }
    }

    void BtnClick(GameObject go, object[] _params)
    {
        GuideMgr.Instance.NormalButtonClick(guideInfoList);
    }

}
