/*
 * Parses guide descriptions from text, attaches them to scene objects and passes the resulting
 * components to GuideMgr. Register builds a BtnGuide on a button, and RegisterArrowTarget builds
 * or reuses an ArrowDestination on a target. Instance creates the manager lazily; Clear drops it,
 * so the next access builds a new one.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Common;

public class BtnGuideRegisterMgr
{
    static BtnGuideRegisterMgr _instance;
    public static BtnGuideRegisterMgr Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new BtnGuideRegisterMgr();
            }
            return _instance;
        }
    }

    public void Clear()
    {
        _instance = null;
    }

    /// <summary>
    /// 记录按钮注册的引导
    /// </summary>
    /// <param name="guideInfoStr">taskId, Step | taskId, Step</param>
    public void Register(GameObject btn, string guideInfoStr)
    {
        // Example: "1001, 2|1002, 3" yields taskId 1001 step 2 and taskId 1002 step 3. A segment
        // without a comma, or a number out of range, throws before anything is attached.
        string[] guideInfosStr = guideInfoStr.Split('|');
        List<GuideInfo> guideInfoList = new List<GuideInfo>();

        for (int i = 0; i < guideInfosStr.Length; i++)
        {
            GuideInfo info = new GuideInfo();
            string[] idStepStr = guideInfosStr[i].Split(',');

            info.taskId = ushort.Parse(idStepStr[0].Trim());
            info.step = byte.Parse(idStepStr[1].Trim());

            guideInfoList.Add(info);
        }

        BtnGuide btnGui = btn.GetComponent<BtnGuide>();
        if (btnGui != null)
        {
            // Unity removes the old component at the end of the frame, so the old BtnGuide and the
            // new one exist side by side until then.
            GameObject.Destroy(btnGui);
        }
        btnGui = btn.AddComponent<BtnGuide>();
        btnGui.guideInfoList = guideInfoList;

        GuideMgr.Instance.SaveGuideBtn(btnGui);
    }

    /// <summary>
    /// 用于引导时的箭头指引
    /// </summary>
    /// <param name="target">Target.</param>
    /// <param name="taskStr">Task list(如:XszyMgr.LEAVE|...)</param>
    public void RegisterArrowTarget(GameObject target, string taskStr)
    {
        ArrowDestination arrow = target.GetComponent<ArrowDestination>();
        if (arrow == null)
        {
            arrow = target.AddComponent<ArrowDestination>();
        }
        arrow.taskIdList.Clear();

        string[] taskIdStrs = taskStr.Split('|');
        for (int i = 0; i < taskIdStrs.Length; i++)
        {
            arrow.taskIdList.Add(ushort.Parse (taskIdStrs [i]));
        }
        // Disables the component, so Update stays idle until Show is called with true.
        arrow.Show (false);

        GuideMgr.Instance.SaveArrowDestinationBtn(arrow);
    }
}
