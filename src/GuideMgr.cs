/*
 * Runs a step-by-step tutorial for guide tasks from a lazily created singleton. When the task
 * manager raises its get event, SetTaskId makes the new guide task active, or queues it if a guide
 * is already running, and reads that task's step list from the local database. Each step is shown
 * as an NPC talk, a full-screen description picture, or a highlighted button under a shared mask.
 * Buttons and arrow destinations are registered through SaveGuideBtn and SaveArrowDestinationBtn.
 * Clicks come back through NormalButtonClick, SpineButtonClick or the talk and description
 * handlers, which all lead to NextStep. NextStep advances the step, switches to the queued task,
 * or resets everything through ClearInit.
 */
using System.Collections;
using System.Collections.Generic;
using Common;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// 管理新手指引
/// </summary>
public class GuideMgr
{
    private static GuideMgr _instance;
    /// <summary>
    /// Number of guide entries for doingTaskId; NextStep compares curStep against it to detect the
    /// end of the task.
    /// </summary>
    int steps;         //种步骤
    /// <summary>
    /// Index into the guide list of doingTaskId; every lookup uses
    /// getGuideinfo(doingTaskId)[curStep], so it must stay below steps while a task is active.
    /// </summary>
    byte curStep;      //当前步骤
    GameObject descriptionMask;
    /// <summary>
    /// Button currently lifted onto the mask, with its original parent and local position kept in
    /// btnParent and localPos so it can be put back when the step ends.
    /// </summary>
    BtnGuide curBtn;
    Transform btnParent;
    Vector3 localPos;

    /// <summary>
    /// Guide task that arrived while another was still running; NextStep switches to it when the
    /// current one finishes. Only one is held, so a later arrival replaces an earlier one.
    /// </summary>
    ushort newTaskId;   //新任务
    /// <summary>
    /// Zero means no guide is running; most methods return early in that case.
    /// </summary>
    ushort doingTaskId; //当前指引任务
    GuideMaskClick guideMask;
    GameObject xszyArrow;
    List<BtnGuide> allBtnGuideList = new List<BtnGuide>();
    List<ArrowDestination> allArrowDesBtnList = new List<ArrowDestination>();
    /// <summary>
    /// Sorting order the Skill2 spine had before being raised above the mask, used to restore it
    /// after the click.
    /// </summary>
    int skill_2_depth;

    public GuideMgr() { }

    /// <summary>
    /// Created on first access; there is no other way to reach the shared state.
    /// </summary>
    public static GuideMgr Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new GuideMgr();
            }
            return _instance;
        }
    }

    public ushort DoingTaskId
    {
        get
        {
            return doingTaskId;
        }
    }

    /// <summary>
    /// Write-only setter that changes the step without showing anything; the new step appears only
    /// after the next SearchWhoGuide, SaveGuideBtn or SceneLoadFinish call.
    /// </summary>
    public byte SetCurStep
    {
        set
        {
            curStep = value;
        }
    }

    public void Init()
    {
        // Hooks SetTaskId to the task manager so every newly received task is checked for a guide.
        Common.Singleton<GameData>.Instance._roleInfo.taskMgr.getEvent += _instance.SetTaskId;
    }

    void LoadGuideMask()
    {
        // The mask is instantiated once and later only reactivated, so the skip-button hook and
        // sorting setup below run a single time.
        if (guideMask == null)
        {
            GameObject guideMaskPre = Resources.Load("Default/GuideMask") as GameObject;
            guideMask = GameObject.Instantiate(guideMaskPre).GetComponent<GuideMaskClick>();
            guideMask.transform.parent = UIRoot.list[0].transform;
            guideMask.transform.localScale = Vector3.one;
            guideMask.transform.localPosition = Vector3.zero;
            // Depth and sorting order 1300 put the mask panel above panels with lower values; the
            // finger spine gets 1308 so it draws over the mask and over a button raised to 1301 or
            // 1302.
            guideMask.GetComponent<UIPanel>().depth = 1300;
            guideMask.GetComponent<UIPanel>().sortingOrder = 1300;
            guideMask.transform.Find("Mask/Hand/guideFinger").GetComponent<SpinePlugin>().SetSortOrder(1308);

            // The mask's skip button abandons the whole guide through JumpTheStep.
            guideMask.JumpBtnClickFunc = JumpTheStep;
        }
        else
        {
            ShowGuideMask(true);
        }
    }

    //目的地箭头
    void CreateToTargetArrow(baseScene bScene = null)
    {
        // Only created when no arrow exists and a scene is passed; Clear sets xszyArrow to null,
        // so the next scene builds a fresh one.
        if (xszyArrow == null && bScene != null)
        {
            Common.Singleton<resLoad>.Instance.loadRes("Prefab/spine/ui/guide/targetArrow", delegate (Object p)
            {
                // The arrow starts hidden; ArrowDestination.Show decides when it appears.
                xszyArrow = Object.Instantiate(p) as GameObject;
                xszyArrow.SetActive(false);
                xszyArrow.transform.parent = bScene.selfRoleInfo.parent.transform;
                xszyArrow.transform.localPosition = new Vector3(2.5f, 0.71f, 0);
                xszyArrow.transform.localScale = Vector3.one;
            });
        }
    }

    //场景加载完成之后
    public void SceneLoadFinish(baseScene bScene = null)
    {
        // The arrow is created even when no guide is running, so it is ready if a guide task
        // arrives later in this scene.
        CreateToTargetArrow(bScene);

        if (doingTaskId == 0) return;
        var sceneName = SceneManager.GetActiveScene().name;
        if (sceneName == "mainScene")
        {
            // These task and step pairs open with an NPC talk in this scene; FirstIsNpcTalk
            // returns true for them without showing anything, so the talk is shown here after the
            // scene is up.
            if ((doingTaskId == 10001 && curStep == 0) || (doingTaskId == 10003 && curStep == 2))
            {
                var guild = Common.Singleton<GameData>.Instance._ldb.getGuideinfo(doingTaskId)[curStep];
                Common.DDOLSingleton<Common.comStart>.Instance.StartCoroutine(DelayShowNpcTalk(guild));

            }
            // Arrows are shown a few frames later, giving the scene's ArrowDestination objects
            // time to register.
            Common.DDOLSingleton<Common.comStart>.Instance.StartCoroutine(DelayShowArrowObj());
        }
        else if (sceneName == "chapterScene")
        {
            if (doingTaskId == 10002 && curStep == 0)
            {
                var guide = Common.Singleton<GameData>.Instance._ldb.getGuideinfo(doingTaskId)[0];
                Common.DDOLSingleton<Common.comStart>.Instance.StartCoroutine(DelayShowNpcTalk(guide));
            }
        }
        else if (sceneName == "homeScene")
        {
            if (doingTaskId == 10007 && curStep == 0)
            {
                var guide = Common.Singleton<GameData>.Instance._ldb.getGuideinfo(doingTaskId)[0];
                Common.DDOLSingleton<Common.comStart>.Instance.StartCoroutine(DelayShowNpcTalk(guide));
            }
            Common.DDOLSingleton<Common.comStart>.Instance.StartCoroutine(DelayShowArrowObj());
        }
        else if (sceneName == "lwcScene")
        {
            if (doingTaskId == 10106 && curStep == 0)
            {
                var guide = Common.Singleton<GameData>.Instance._ldb.getGuideinfo(doingTaskId)[0];
                Common.DDOLSingleton<Common.comStart>.Instance.StartCoroutine(DelayShowNpcTalk(guide));
            }
        }
    }

    void SetTaskId(object sender, Task.TaskGetArgs e)
    {
        // Called for every received task; tasks whose definition is not marked as a guide only
        // hide the arrows.
        ldbDefine.TaskStruct ts = Common.Singleton<GameData>.Instance._ldb.getTaskStructByTaskId(e.newTask.taskId);
        HideArrowObj();
        if (ts.isGuide)
        {
            // The task manager can still decide the player needs no guide for this task.
            if (!Common.Singleton<GameData>.Instance._roleInfo.taskMgr.CheckNeedGuide(ts.taskId)) return;
            if (doingTaskId != 0 && doingTaskId > 0) //doingTaskId为0则说明是完成任务
            {
                // A guide is already running, so the new task waits for NextStep to pick it up.
                newTaskId = ts.taskId;
                return;
            }
            else if (doingTaskId == 0)
            {
                doingTaskId = ts.taskId;
            }
            // curStep is not reset here; it keeps the value left by ClearInit, JumpTheStep,
            // NextStep or SetCurStep, which is 0 after a task finishes normally.
            ShowArrowObj();
            steps = Common.Singleton<GameData>.Instance._ldb.getGuideinfo(doingTaskId).Count;
            // A step 0 NPC talk is shown by SceneLoadFinish, or directly by FirstIsNpcTalk for
            // 10106, so no button search happens yet.
            if (FirstIsNpcTalk()) return;
            SearchWhoGuide();
        }
    }

    public void SaveGuideBtn(BtnGuide btnGuide)
    {
        // Every button is kept, even when no guide is running, so SearchWhoGuide can find it when
        // a later step targets it.
        allBtnGuideList.Add(btnGuide);
        if (doingTaskId == 0)
            return;
        // Step 0 of 10106 is an NPC talk shown elsewhere, so buttons registering during it must
        // not open a button guide.
        if (curStep == 0 && doingTaskId == 10106)
            return;
        if (FirstIsNpcTalk())
            return;
        List<GuideInfo> guildInfoList = btnGuide.guideInfoList;
        for (int i = 0; i < guildInfoList.Count; ++i)
        {
            // A button can serve several task and step pairs; only the pair matching the current
            // step triggers, and the loop stops at the first match.
            if (guildInfoList[i].taskId == doingTaskId && guildInfoList[i].step == curStep)
            {
                // Handles a button that registers after SearchWhoGuide has already run for this
                // step, for example one created when its panel opens.
                var ds = Common.Singleton<GameData>.Instance._ldb.getGuideinfo(doingTaskId)[curStep];
                if (ds.stepType == GuideStepType.SpineButton)
                {
                    ShowDesMask(false);
                    LoadGuideMask();
                    ShowSpineGuide(btnGuide);
                }
                else if ((byte)ds.stepType == 0) //0 1都是button
                {
                    ShowDesMask(false);
                    LoadGuideMask();
                    Common.DDOLSingleton<Common.comStart>.Instance.StartCoroutine(ShowNoramlGuide(btnGuide));
                }
                else if (ds.stepType == GuideStepType.NoFinger)
                {
                    ShowGuideMask(false);
                }
                break;
            }
        }
    }

    public void ShowGuideMask(bool bShow)
    {
        if (guideMask != null)
            guideMask.gameObject.SetActive(bShow);
    }

    bool FirstIsNpcTalk()
    {
        // 10003 step 2 counts as a talk step even though its type is not checked; SceneLoadFinish
        // shows it in mainScene.
        if (doingTaskId == 10003 && curStep == 2)
        {
            return true;
        }
        if (curStep == 0)
        {
            var ds = Common.Singleton<GameData>.Instance._ldb.getGuideinfo(doingTaskId)[0];
            if (ds.stepType == GuideStepType.NpcTalk)
            {
                // Only 10106 shows its opening talk from here, and only in lwcScene; other opening
                // talks come from SceneLoadFinish.
                if (doingTaskId == 10106)
                {
                    if (SceneManager.GetActiveScene().name == "lwcScene")
                        ShowNpcTalk(ds);
                }
                return true;
            }
        }
        return false;
    }

    public void SaveArrowDestinationBtn(ArrowDestination aDes)
    {
        allArrowDesBtnList.Add(aDes);
    }

    /// <summary>
    /// Shows the current step. Talk, description and no-finger steps need no button. Button steps
    /// search the registered buttons, and if none matches the mask is hidden until SaveGuideBtn
    /// sees the right button.
    /// </summary>
    void SearchWhoGuide()
    {
        if (doingTaskId == 0) return;
        if (doingTaskId == 10003 && curStep == 2) return;
        // Clears the previous step's description picture from the mask before the new step is
        // shown.
        ClearDesTexture();
        var ds = Common.Singleton<GameData>.Instance._ldb.getGuideinfo(doingTaskId)[curStep];
        if (ds.stepType == GuideStepType.NpcTalk)
        {
            ShowGuideMask(false);
            ShowNpcTalk(ds);
        }
        else if (ds.stepType == GuideStepType.Description)
        {
            ShowGuideMask(false);
            ShowDesGuide(ds);
        }
        else if (ds.stepType == GuideStepType.NoFinger)
        {
            ShowGuideMask(false);
        }
        else
        {
            for (int i = 0; i < allBtnGuideList.Count; ++i)
            {
                List<GuideInfo> guildInfoList = allBtnGuideList[i].guideInfoList;
                for (int j = 0; j < guildInfoList.Count; ++j)
                {
                    if (guildInfoList[j].taskId == doingTaskId && guildInfoList[j].step == curStep)
                    {
                        if (ds.stepType == GuideStepType.SpineButton)
                        {
                            ShowDesMask(false);
                            LoadGuideMask();
                            ShowSpineGuide(allBtnGuideList[i]);
                        }
                        else if ((byte)ds.stepType == 0) //0 1都是button
                        {
                            ShowDesMask(false);
                            LoadGuideMask();
                            Common.DDOLSingleton<Common.comStart>.Instance.StartCoroutine(ShowNoramlGuide(allBtnGuideList[i]));
                        }
                        // Returns on the first matching button, so the mask is not hidden by the
                        // fall-through below.
                        return;
                    }
                }
            }
            ShowGuideMask(false);
        }
    }

    void ShowDesGuide(ldbDefine.GUIDE gu)
    {
        LoadDescriptionMask();
        // The picture name comes from the guide entry's des field. The click handler is attached
        // only after the texture arrives, so the mask cannot be dismissed while still empty.
        Common.Singleton<resLoad>.Instance.loadResAsync<Texture>("BigBg/ui/xszy/" + gu.des, null, delegate (Texture t, object p)
        {
            descriptionMask.transform.Find("Pic").GetComponent<UITexture>().mainTexture = t;
            UIEventListener.Get(descriptionMask).SetHande(DescriptionMaskClick);
        });
    }

    void ShowSpineGuide(BtnGuide btnGuide)
    {
        SetSpineMaskPosition(btnGuide);
    }

    IEnumerator ShowNoramlGuide(BtnGuide btnGuide)
    {
        // Waits seventeen frames before reading the button's transform.
        yield return null;
        yield return null;
        yield return null; //暂时解决button位置问题的方案
        yield return null;
        yield return null;
        yield return null;
        yield return null;
        yield return null;
        yield return null;
        yield return null;
        yield return null;
        yield return null;
        yield return null;
        yield return null;
        yield return null;
        yield return null;
        yield return null;
        curBtn = btnGuide;
        // Parent and local position are saved before the button is moved under the mask;
        // NormalButtonClick and ClearInit use them to put it back.
        btnParent = btnGuide.transform.parent;
        localPos = btnGuide.transform.localPosition;
        Vector3 worldPos = btnGuide.transform.position;
        // Setting Transform.parent keeps the world position, so the button stays on screen but now
        // renders with the mask panel above the dim layer.
        btnGuide.transform.parent = guideMask.transform;
        if (btnGuide.gameObject.name == "Skill_Toggle")
        {
            // Skill_Toggle gets a fixed local position under the mask instead of its carried-over
            // world position.
            btnGuide.transform.localPosition = new Vector3(-510f, -27.5f, 0);
        }
        else if (btnGuide.gameObject.name == "Skill2") //技能变身按钮
        {
            SpinePlugin sp = btnGuide.transform.Find("Mask_Toggel/deblock").GetComponent<SpinePlugin>();
            skill_2_depth = sp.GetSortingOrder();
            // Skill2's unlock spine and its panel are raised to 1301 and 1302, above the mask at
            // 1300 and below the finger at 1308; the old order is kept in skill_2_depth.
            sp.SetSortOrder(1301);
            btnGuide.transform.Find("Mask_Toggel/deblock/panel").GetComponent<UIPanel>().depth = 1302;
        }
        else
        {
            btnGuide.transform.position = worldPos;
        }
        RefreshBtn();
        // The finger is placed at the button's local position, which is now in the mask's
        // coordinate space.
        guideMask.SetGuideLocalPos(btnGuide.transform.localPosition);

        var ds = Common.Singleton<GameData>.Instance._ldb.getGuideinfo(doingTaskId)[curStep];
        // An empty des means the step has no picture beside the button.
        if (!string.IsNullOrEmpty(ds.des))
        {
            guideMask.SetDesTexture(ds.des, new Vector3(ds.desPosX, ds.desPosY, 0));
            guideMask.ShowDesTexture(true);
        }
        else
        {
            guideMask.ShowDesTexture(false);
        }
    }

    void SetSpineMaskPosition(BtnGuide btnGuide)
    {
        curBtn = btnGuide;
        // Spine buttons are not moved, so btnParent is cleared; NormalButtonClick and ClearInit
        // then skip reparenting.
        btnParent = null;
        // The button lives in the 3D world, so its position goes world to viewport through the
        // main camera, then viewport to screen to world through the UI camera, which puts the mask
        // hole over it.
        Vector3 tempV = Camera.main.WorldToViewportPoint(curBtn.gameObject.transform.position);
        Vector3 worldPos = UICamera.mainCamera.ScreenToWorldPoint(UICamera.mainCamera.ViewportToScreenPoint(tempV));
        guideMask.transform.Find("Mask").position = worldPos;

        Vector3 localPos = guideMask.transform.Find("Mask").localPosition;
        var ds = Common.Singleton<GameData>.Instance._ldb.getGuideinfo(doingTaskId)[curStep];
        int spineMaskOffY = ds.spineMaskOffY;
        // The hole is shifted vertically by the per-step offset from the guide data. This localPos
        // is a local variable that hides the field of the same name.
        localPos.y += spineMaskOffY;
        //隔空施法学会后
        if (doingTaskId == 10007)
            guideMask.SetGuideLocalPos(new Vector3(-62, 132, 0));
        else
            guideMask.SetGuideLocalPos(new Vector3(localPos.x, localPos.y, 0));
        if (!string.IsNullOrEmpty(ds.des))
        {
            guideMask.ShowDesTexture(true);
            guideMask.SetDesTexture(ds.des, new Vector3(ds.desPosX, ds.desPosY, 0));
        }
        else
        {
            guideMask.ShowDesTexture(false);
        }
    }

    void NextStep()
    {
        if (doingTaskId == 0) return;
        // Example: steps is 3 and curStep is 2; after the increment curStep is 3, which is not
        // below steps, so the task is finished.
        curStep++;
        if (curStep >= steps)
        {
            if (newTaskId > 0)
            {
                // The queued task starts from step 0 with its own step count.
                doingTaskId = newTaskId;
                newTaskId = 0;
                steps = Common.Singleton<GameData>.Instance._ldb.getGuideinfo(doingTaskId).Count;
                curStep = 0;
                SearchWhoGuide();
            }
            else
            {
                // With nothing queued, all guide state is reset and the masks are hidden.
                ClearInit();
            }
        }
        else
        {
            SearchWhoGuide();
        }
    }

    public void ShowDesMask(bool show)
    {
        if (descriptionMask != null)
            descriptionMask.SetActive(show);
    }

    public void NormalButtonClick(List<GuideInfo> ls)
    {
        // Called on a button click with that button's task and step pairs; clicks that don't match
        // the current step are ignored.
        if (doingTaskId == 0) return;
        for (int i = 0; i < ls.Count; ++i)
        {
            if (ls[i].taskId == doingTaskId && ls[i].step == curStep)
            {
                if (guideMask != null)
                {
                    guideMask.ShowHand(false);
                }
                var ds = Common.Singleton<GameData>.Instance._ldb.getGuideinfo(doingTaskId)[curStep];
                // No-finger steps never moved a button, so they advance without restoring
                // anything.
                if (ds.stepType == GuideStepType.NoFinger)
                {
                    NextStep();
                }
                else if (curBtn != null && btnParent != null)
                {
                    // The lifted button goes back under its original parent at its saved local
                    // position before the next step can lift another one.
                    curBtn.transform.parent = btnParent;
                    curBtn.transform.localPosition = localPos;
                    if (curBtn.gameObject.name == "Skill2")
                    {
                        // Skill2's spine and panel both get back the value saved in skill_2_depth.
                        curBtn.transform.Find("Mask_Toggel/deblock").GetComponent<SpinePlugin>().SetSortOrder(skill_2_depth);
                        curBtn.transform.Find("Mask_Toggel/deblock/panel").GetComponent<UIPanel>().depth = skill_2_depth;
                    }
                    RefreshBtn();
                    NextStep();
                }
                break;
            }
        }
    }

    //一个或多个spineButton触发一步
    public void SpineButtonClick(string taskidList = "")
    {
        if (doingTaskId == 0) return;
        // The string holds entries separated by '|', each a task id and step separated by ','.
        // Example: with "10007,1|10008,0", doingTaskId 10007 and curStep 1, the first entry
        // matches and the guide advances once.
        string[] ary = taskidList.Split('|');
        for (int i = 0; i < ary.Length; ++i)
        {
            string[] ary2 = ary[i].Split(',');
            ushort taskid = ushort.Parse(ary2[0]);
            int step = int.Parse(ary2[1]);
            if (doingTaskId == taskid && step == curStep)
            {
                if (guideMask != null)
                {
                    guideMask.ShowHand(false);
                }
                NextStep();
                break;
            }
        }
    }

    void NpcTalkClick()
    {
        Common.Singleton<uiMgr>.Instance.closeUi(uiDefine.UI_TYPE.UI_NPCTALK);
        if (doingTaskId == 10001 && curStep == 0) //任务:走到小树左前方
        {
            // This task step enables the main scene's click-ground object after the talk closes.
            GameObject.Find("MainScene").transform.Find("xszyClickGround").gameObject.SetActive(true);
        }
        NextStep();
    }

    //点击了介绍背景
    void DescriptionMaskClick(GameObject go, params object[] obj)
    {
        // The listener is removed so further clicks on the reused mask do nothing until
        // ShowDesGuide attaches a new one.
        GameObject.Destroy(descriptionMask.GetComponent<UIEventListener>());
        NextStep();
    }

    void RefreshBtn()
    {
        UIWidget[] widgets = curBtn.GetComponentsInChildren<UIWidget>();
        for (int i = 0; i < widgets.Length; ++i)
        {
            // Turning each widget off and on again makes it re-attach to the UIPanel that now
            // contains it after a reparent.
            widgets[i].enabled = false;
            widgets[i].enabled = true;
        }
    }

    IEnumerator DelayShowNpcTalk(ldbDefine.GUIDE gu)
    {
        yield return null;
        yield return null;
        //初始主角位置初始化的时候赋了录制好的技能信息，前面可能会报错，延迟处理一下
        ShowNpcTalk(gu);
    }

    void ShowNpcTalk(ldbDefine.GUIDE gu)
    {
        // The talk has a single line built from the guide entry, with no buttons; clicking the
        // background closes it and advances through NpcTalkClick.
        Common.Singleton<uiMgr>.Instance.showUi<UI_NPCTalk_Panel>(uiDefine.UI_TYPE.UI_NPCTALK, delegate (_baseUi ui)
        {
            UI_NPCTalk_Panel.NpcTalkStruct npcInfo;
            npcInfo = new UI_NPCTalk_Panel.NpcTalkStruct();
            List<UI_NPCTalk_Panel.NpcIdSay> ls = new List<UI_NPCTalk_Panel.NpcIdSay>();
            ls.Add(new UI_NPCTalk_Panel.NpcIdSay()
            {
                npcId = gu.npcId,
                npcSay = gu.des
            });
            npcInfo.NpcIdSayList = ls;
            npcInfo.ButtonInfoList = new List<string>();
            npcInfo.BackGroundClickFunc = NpcTalkClick;
            ui.initData(npcInfo);
        });
    }

    void ShowArrowObj()
    {
        // Every destination is hidden until the first one listing doingTaskId, which is shown with
        // the arrow; entries after it are left untouched.
        for (int i = 0; i < allArrowDesBtnList.Count; ++i)
        {
            // Null entries are skipped; destroyed Unity objects compare equal to null.
            if (allArrowDesBtnList[i] == null) continue;
            allArrowDesBtnList[i].Show(false, xszyArrow);
            List<ushort> taskList = allArrowDesBtnList[i].taskIdList;
            for (int j = 0; j < taskList.Count; ++j)
            {
                if (taskList[j] == doingTaskId)
                {
                    allArrowDesBtnList[i].Show(true, xszyArrow);
                    return;
                }
            }
        }
    }

    void HideArrowObj()
    {
        for (int i = 0; i < allArrowDesBtnList.Count; ++i)
        {
            if (allArrowDesBtnList[i] == null) continue;
            allArrowDesBtnList[i].Show(false, xszyArrow);
        }
    }

    IEnumerator DelayShowArrowObj()
    {
        yield return null;
        yield return null;
        yield return null;
        ShowArrowObj();
    }

    void ClearDesTexture()
    {
        if (guideMask != null)
        {
            guideMask.ShowDesTexture(false);
        }
    }

    public void ClearInit()
    {
        // Also reached from NextStep at the end of a task and from JumpTheStep; it resets the step
        // state as well as the visuals.
        doingTaskId = 0;
        newTaskId = 0;
        steps = 0;
        curStep = 0;
        ShowGuideMask(false);
        ShowDesMask(false);
        // Restores a button still lifted onto the mask; spine steps left btnParent null, so
        // nothing moves for them.
        if (curBtn != null && btnParent != null)
        {
            curBtn.transform.parent = btnParent;
            curBtn.transform.localPosition = localPos;
            RefreshBtn();
        }
    }

    //跳过当前步骤
    void JumpTheStep()
    {
        // The guide is abandoned entirely, including any queued task, because ClearInit also
        // clears newTaskId.
        doingTaskId = 0;
        curStep = 0;
        steps = 0;
        ClearInit();
        if (SceneManager.GetActiveScene().name == "mainScene")
        {
            // On mainScene the click-ground object that NpcTalkClick may have enabled is switched
            // off again.
            GameObject clickGround = GameObject.Find("MainScene").transform.Find("xszyClickGround").gameObject;
            if (clickGround != null)
            {
                clickGround.SetActive(false);
            }
        }
    }

    void LoadDescriptionMask()
    {
        // Built once like the guide mask; the two background textures load asynchronously and are
        // assigned whenever they arrive.
        if (descriptionMask == null)
        {
            GameObject des = Resources.Load("Default/DescritionMask") as GameObject;
            descriptionMask = GameObject.Instantiate(des);
            Common.Singleton<resLoad>.Instance.loadResAsync<Texture>("BigBg/shared/zhezhao", null, delegate (Texture t, object p)
            {
                descriptionMask.transform.Find("Mask").GetComponent<UITexture>().mainTexture = t;
            });
            Common.Singleton<resLoad>.Instance.loadResAsync<Texture>("BigBg/ui/xszy/zyk", null, delegate (Texture t, object p)
            {
                descriptionMask.transform.Find("Di").GetComponent<UITexture>().mainTexture = t;
            });
            descriptionMask.transform.parent = UIRoot.list[0].transform;
            descriptionMask.transform.localScale = Vector3.one;
            descriptionMask.transform.localPosition = Vector3.zero;
            // Uses the same depth and sorting order as the guide mask, 1300.
            descriptionMask.GetComponent<UIPanel>().depth = 1300;
            descriptionMask.GetComponent<UIPanel>().sortingOrder = 1300;
        }
        else
        {
            ShowDesMask(true);
        }
    }

    public void Clear()
    {
        // Walks backward so RemoveAt does not shift entries that are still to be checked. Null
        // entries and every button whose name lacks "ConfirmButton" are dropped; the rest stay
        // registered.
        for (int i = allBtnGuideList.Count - 1; i >= 0; --i)
        {
            if(allBtnGuideList[i] == null)
            {
                allBtnGuideList.RemoveAt(i); 
            }
            else if(allBtnGuideList[i].name.IndexOf("ConfirmButton") == -1)
            {
                allBtnGuideList.RemoveAt(i);
            }
        }
        // Arrow destinations and the arrow belong to the old scene; CreateToTargetArrow makes a
        // new arrow in the next one.
        allArrowDesBtnList.Clear();
        xszyArrow = null;
    }
}
