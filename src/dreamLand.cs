/*
 * Runs a fixed-layout scene tied to chapter 105 and main task 10236. The self role is placed at a
 * fixed point and teammate moves are ignored. Init builds a seven-point walk path and subscribes
 * to task completion, which Destroy undoes. ShowChapterUI opens the main UI and the
 * chapter-selection UI, with callbacks for returning to the world map, entering a chapter after
 * the server accepts the move, and buying stamina. createNPC spawns a clickable copy of the
 * player's job model while task 10236 is current, and finishing that task returns to the main
 * scene.
 */
using UnityEngine;
using structDefine;
using Common;
using System.Collections.Generic;
using static uiDefine;

public class dreamLand : baseScene
{
    /// <summary>
    /// Waypoints, in walking order, that the self role follows to the NPC once the NPC is clicked.
    /// </summary>
    private List<Vector3> lsPos = new List<Vector3>();
    /// <summary>
    /// Left empty, so teammates are not moved in this scene.
    /// </summary>
    protected override void CbTeamMove(createObject.OBJECT_INFO info, MAPID mapId, System.Action cb)
    {

    }

    protected override void SetSelfRole()
    {
        UIRoot.list[0].GetComponent<UIPanel>().sortingOrder = 1;
        selfRoleInfo.parent.transform.localPosition = new Vector3(3.7f, 0.6f, 0);
    }

    protected override void Init()
    {
        base.Init();
        lsPos.Add(new Vector3(2.14f, -2.32f, 0));
        lsPos.Add(new Vector3(-0.45f, -2.86f, 0));
        lsPos.Add(new Vector3(-3.39f, -2.53f, 0));
        lsPos.Add(new Vector3(-3.08f, -0.53f, 0));
        lsPos.Add(new Vector3(-3.64f, 1.93f, 0));
        lsPos.Add(new Vector3(-1.28f, 1.55f, 0));
        lsPos.Add(new Vector3(-0.9f, 0.79f, 0));
        // Paired with the unsubscribe in Destroy so the task manager does not keep calling into a
        // destroyed scene.
        Common.Singleton<GameData>.Instance._roleInfo.taskMgr.finishEvent += this.finishTaskNeedDo;
    }
    protected override void Destroy()
    {
        base.Destroy();
        Common.Singleton<GameData>.Instance._roleInfo.taskMgr.finishEvent -= this.finishTaskNeedDo;
    }
    /// <summary>
    /// 显示功能入口
    /// </summary>
    /// <param name="cb"></param>
    public void ShowChapterUI(System.Action cb)
    {
        // The main UI receives chapter 105, and its callback opens the chapter entry panel;
        // closing that panel also hides the main UI's click effect.
        Common.Singleton<uiMainControl>.Instance.showUiMain(null, null, 105, (progress, _uiMain) =>
        {
            Common.Singleton<uiMgr>.Instance.showUi<UI_IntoChapter_Panel>(uiDefine.UI_TYPE.UI_INTOCHAPTER, (ui) =>
            {
                UI_IntoChapter_Panel.ChapterStruct dt = new UI_IntoChapter_Panel.ChapterStruct();
                dt.progress = progress;
                dt.CloseUI = () =>
                {
                    Common.Singleton<uiMgr>.Instance.closeUi(uiDefine.UI_TYPE.UI_INTOCHAPTER);
                    _uiMain.hideClickEf();
                };
                ui.initData(dt);
            });
        });
        Common.Singleton<uiMgr>.Instance.showUi<UI_Chapter>(UI_TYPE.UI_CHAPTER, ui =>
        {
            UI_Chapter.Chapter_DATA dt = new UI_Chapter.Chapter_DATA();
            dt.gateMode = dataDefine.GATE_MODE.GATEMODEL_SINGLE;
            // Chapter selection is shown for chapter 105 in single gate mode, with stamina values
            // read from the role data.
            dt.chapterIdx = 105;
            dt.openChapterIdx = GameData.Instance._roleInfo.openChapter;
            dt.curVit = GameData.Instance._roleInfo.strength;
            dt.totalVit = GameData.Instance.getSelfMaxFatigue();
            dt.VitRetime = GameData.Instance._roleInfo.fatigueUpdateTime;
            dt.cb_ReturnClick = () =>
            {
                LoadingMgr.Instance.Show(ShowLoadingType.BLACK, () =>
                {
                    var ctrl = changeScreen.Instance.change<cg_worldMap>("worldMap");
                    ctrl.setMode(dt.gateMode);
                });
            };
            dt.cb_MapClick = (index) =>
            {
                // Entering a chapter targets gate 0 of the picked chapter, using the current gate
                // mode as the flag; the scene changes only when r.fn_0x35_0x01 accepts the reply.
                MAPID map = new MAPID();
                map.chapter = (byte)index;
                map.gate = 0;
                map.isWorld = 0;
                map.flag = (byte)dt.gateMode;
                sendPack.moveTo(map.mapId, true, true, (s, p, r) =>
                {
                    if (!r.fn_0x35_0x01(p, s))
                        return;
                    LoadingMgr.Instance.Show(ShowLoadingType.BLACK, () =>
                    {
                        changeScreen.Instance.change<cg_chapterScene>("chapterScene");
                    });
                });
            };
            dt.cb_BuyVit = () =>
            {
                Common.Singleton<uiMgr>.Instance.showUi<UI_BuyVit_Panel>(uiDefine.UI_TYPE.UI_BUYVIT, ui2 =>
                {
                    UI_BuyVit_Panel.BuyVitStruct dt2 = new UI_BuyVit_Panel.BuyVitStruct();
                    dt2.Buy = () =>
                    {
                        sendPack.BuyStrengh(true);
                    };
                    ui2.initData(dt2);
                });
            };
            ui.initData(dt);
        });
        // cb is called once both show requests have been made, not from inside their callbacks.
        cb();
    }

    public void createNPC(System.Action cb)
    {
        // Runs only while the current main task is 10236; otherwise nothing is spawned and cb is
        // never called.
        if (Common.Singleton<GameData>.Instance._roleInfo.taskMgr.GetCurMainTaskId() == 10236)
        {
            ushort typeId = Common.Singleton<GameData>.Instance.JobToTypeId(Common.Singleton<GameData>.Instance._roleInfo.job);
            ushort resId = 0;
            // Type ids 20001 to 20004 map to resource ids 10311, 10321, 10331 and 10341; any other
            // type keeps resId 0.
            switch (typeId)
            {
                case 20001:
                    resId = 10311;
                    break;
                case 20002:
                    resId = 10321;
                    break;
                case 20003:
                    resId = 10331;
                    break;
                case 20004:
                    resId = 10341;
                    break;
            }
            new createObject().createRole(typeId, resId, Common.Singleton<GameData>.Instance._roleInfo.playerid, (obj) =>
            {
                obj.parent.transform.SetParent(transform);
                obj.sp.play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOP, null, new string[] { "idle_city" }));
                obj.parent.transform.localPosition = new Vector3(0.26f, 0.77f, 0);
                obj.parent.transform.localScale = new Vector3(0.8f, 0.8f, 1);
                GameObject root = obj.sp.getBone("root").gameObject;
                BoxCollider box = root.AddComponent<BoxCollider>();
                // The click box is 2 wide and as tall as the spine height divided by 100, centred
                // at y 1; a height of 250 gives a 2 by 2.5 box.
                box.size = new Vector2(2, obj.sp.GetHight() / 100f);
                box.center = new Vector2(0, 1);
                re.RegisterUpEvent(root.transform, root.transform.parent.parent.parent.gameObject, (o) =>
                {
                    // The self role walks through every point of lsPos and then opens NPC dialog
                    // 20561. Speed is 300 times the frame time at the moment of the click, so a
                    // 0.02 s frame gives 6.
                    MoveMgr.Move(selfRoleInfo.parent.transform, lsPos, selfRoleInfo.sp, () =>
                    {
                        new npcSay_button().showNpcSay(20561, null, null);
                    }, Time.deltaTime * 300, false);
                });
                // cb runs once the model has been created, placed and made clickable.
                cb();
            });
        }
    }

    /// <summary>
    /// 任务结束会执行的操作
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void finishTaskNeedDo(object sender, Task.TaskFinishArgs e)
    {
        // Finishing task 10236 leaves for the main scene behind a black loading screen; other
        // tasks are ignored.
        if (e.taskID == 10236)
        {
            LoadingMgr.Instance.Show(ShowLoadingType.BLACK, () =>
            {
                changeScreen.Instance.change<cg_mainScene>("mainScene");
            });
        }
    }
}
