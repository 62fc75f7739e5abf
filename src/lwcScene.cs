/*
 * Sets up a town scene built on cityScene. It loads six clickable NPC spine models, two door
 * models that lead to other scenes, the background sprite and a task-mark template, and it keeps a
 * floating mark over each NPC in step with the role's task manager. LoadModel tracks its
 * outstanding async loads in modelCounter and calls its callback once the last one has arrived.
 * setBg, initDoor and initMissionMark each call their callback when their own loading is done.
 * Marks can only be built once both the NPC models and the mark template exist, so getNPCMission
 * and the task-event handlers rely on those loads having finished. Init subscribes the mark
 * refresh to task events, and Destroy unsubscribes it and drops every held object reference.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using structDefine;
using Task;
using dataDefine;
public class lwcScene : cityScene
{
    /// <summary>
    /// Number of NPC loads started by LoadModel whose callbacks have not run yet. CheckModelCounter
    /// brings it back toward zero.
    /// </summary>
    private int modelCounter;

    /// <summary>
    /// Inactive template loaded by initMissionMark. setNPCMark clones it for each NPC, so it must
    /// be set before any mark is created.
    /// </summary>
    private GameObject missionMark;
    /// <summary>
    /// Per-NPC mark clones. Each stays null until setNPCMark first needs to show a mark for that
    /// NPC, then writes it back here through its ref parameter and reuses it afterwards.
    /// </summary>
    private GameObject mark_20511;
    private GameObject mark_20512;
    private GameObject mark_20513;
    private GameObject mark_20514;
    private GameObject mark_20515;
    private GameObject mark_20516;

    /// <summary>
    /// NPC instances filled in by the LoadModel callbacks. setNPCMark parents new marks to these,
    /// so they must be loaded before marks are refreshed.
    /// </summary>
    private GameObject npc_20511;
    private GameObject npc_20512;
    private GameObject npc_20513;
    private GameObject npc_20514;
    private GameObject npc_20515;
    private GameObject npc_20516;

    /// <summary>
    /// Four candidate positions for the "taskClick" child. Init fills the list and picks one of
    /// them at random.
    /// </summary>
    List<UnityEngine.Vector3> lsTaskClickPos = new List<UnityEngine.Vector3>();

    /// <summary>
    /// Fixed Talk-condition arguments, one per NPC id. They are reused on every mark refresh to ask
    /// the task manager which tasks involve talking to that NPC.
    /// </summary>
    TaskEventArgs te_20511 = new TaskEventArgs() { type = E_ConditionType.Talk, typeId = 20511};
    TaskEventArgs te_20512 = new TaskEventArgs() { type = E_ConditionType.Talk, typeId = 20512};
    TaskEventArgs te_20513 = new TaskEventArgs() { type = E_ConditionType.Talk, typeId = 20513};
    TaskEventArgs te_20514 = new TaskEventArgs() { type = E_ConditionType.Talk, typeId = 20514};
    TaskEventArgs te_20515 = new TaskEventArgs() { type = E_ConditionType.Talk, typeId = 20515};
    TaskEventArgs te_20516 = new TaskEventArgs() { type = E_ConditionType.Talk, typeId = 20516};
    
    /// <summary>
    /// Called once from each LoadModel load callback. When the decrement reaches exactly zero,
    /// meaning every started load has reported back, it runs cb if cb is non-null. Example: six
    /// increments give 6, and the sixth callback takes it to 0 and fires cb.
    /// </summary>
    private void CheckModelCounter(System.Action cb)
    {
        modelCounter--;
        if (modelCounter == 0 && cb != null)
        {
            cb();
        }
    }

    /// <summary>
    /// Starts six independent async NPC loads, raising modelCounter before each one so the total
    /// reaches six before callbacks bring it down. Every callback follows the same steps: clone the
    /// prefab, parent it to this scene, position it from lsGatePos, loop "idle", wire up touch
    /// handling, attach labels, then report to CheckModelCounter. The callbacks can finish in any
    /// order.
    /// </summary>
    protected override void LoadModel(System.Action cb)
    {
        // Increment before the load is started, so the pending count already includes this load
        // when its callback decrements it.
        modelCounter++;
        Common.Singleton<resLoad>.Instance.loadResAsync<SpinePlugin>("Prefab/object/20511", null, (sp,_o) =>
        {
            // The loaded asset is the prefab itself, so it is replaced by a scene instance before
            // it is positioned or wired up.
            sp = (SpinePlugin)Instantiate(sp);
            npc_20511 = sp.gameObject;
            sp.transform.parent = this.transform;
            sp.transform.localPosition = new UnityEngine.Vector3(lsGatePos[1].x, lsGatePos[1].y, lsGatePos[1].y);
            sp.play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOP, null, "idle"));
            // On press the NPC plays "touch" once (LOOP_TYPE.NONE). The handler receives the
            // SpinePlugin that was registered as its argument.
            re.RegisterDownEvent(sp.transform, sp, p =>
                {
                    SpinePlugin s = p as SpinePlugin;
                    s.play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.NONE, null, "touch"));
                });
            // On release the NPC plays "pop" and then "idle" under LOOPLAST. The role walks to the
            // NPC's x position, and only after that movement completes does the dialog open and
            // fc_clickOneNPC get sent with this instance's GameObject name.
            re.RegisterUpEvent(sp.transform, sp, p =>
                {
                    SpinePlugin s = p as SpinePlugin;
                    s.play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOPLAST, null, "pop", "idle"));
                    RoleMove(sp.transform.localPosition.x, () =>
                    {
                        new npcSay_button().showNpcSay(20511);
                        Common.Singleton<cmdAssign>.Instance.sendCmd(cmdAssign.CMD.fc_clickOneNPC, sp.gameObject.name);
                    });
                });
            // Adds a yellow name line and a white job line above the NPC. Both come from the
            // job-info record for the same id.
            setJobInfo(sp, Common.Singleton<GameData>.Instance._ldb.getJobInfo(20511).name, Common.Singleton<GameData>.Instance._ldb.getJobInfo(20511).job);
            CheckModelCounter(cb);
        });

        modelCounter++;
        Common.Singleton<resLoad>.Instance.loadResAsync<SpinePlugin>("Prefab/object/20512", null, (sp,_o) =>
        {
            sp = (SpinePlugin)Instantiate(sp);
            npc_20512 = sp.gameObject;
            sp.transform.parent = this.transform;
            sp.transform.localPosition = new UnityEngine.Vector3(lsGatePos[2].x, lsGatePos[2].y, lsGatePos[2].y);
            sp.play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOP, null, "idle"));
            re.RegisterDownEvent(sp.transform, sp, p =>
                {
                    SpinePlugin s = p as SpinePlugin;
                    s.play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.NONE, null, "touch"));
                });
            re.RegisterUpEvent(sp.transform, sp, p =>
                {
                    SpinePlugin s = p as SpinePlugin;
                    s.play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOPLAST, null, "pop", "idle"));
                    RoleMove(sp.transform.localPosition.x, () =>
                    {
                        new npcSay_button().showNpcSay(20512);
                        Common.Singleton<cmdAssign>.Instance.sendCmd(cmdAssign.CMD.fc_clickOneNPC, sp.gameObject.name);
                    });
                });
            setJobInfo(sp, Common.Singleton<GameData>.Instance._ldb.getJobInfo(20512).name, Common.Singleton<GameData>.Instance._ldb.getJobInfo(20512).job);
            CheckModelCounter(cb);
        });

        modelCounter++;
        Common.Singleton<resLoad>.Instance.loadResAsync<SpinePlugin>("Prefab/object/20513", null, (sp,_o) =>
        {
            sp = (SpinePlugin)Instantiate(sp);
            npc_20513 = sp.gameObject;
            sp.transform.parent = this.transform;
            sp.transform.localPosition = new UnityEngine.Vector3(lsGatePos[3].x, lsGatePos[3].y, lsGatePos[3].y);
            sp.play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOP, null, "idle"));
            re.RegisterDownEvent(sp.transform, sp, p =>
                {
                    SpinePlugin s = p as SpinePlugin;
                    s.play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.NONE, null, "touch"));
                });
            re.RegisterUpEvent(sp.transform, sp, p =>
                {
                    SpinePlugin s = p as SpinePlugin;
                    s.play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOPLAST, null, "pop", "idle"));
                    RoleMove(sp.transform.localPosition.x, () =>
                    {
                        new npcSay_button().showNpcSay(20513);
                        Common.Singleton<cmdAssign>.Instance.sendCmd(cmdAssign.CMD.fc_clickOneNPC, sp.gameObject.name);
                    });
                });
            setJobInfo(sp, Common.Singleton<GameData>.Instance._ldb.getJobInfo(20513).name, Common.Singleton<GameData>.Instance._ldb.getJobInfo(20513).job);
            CheckModelCounter(cb);
        });

        modelCounter++;
        // This load uses lsGatePos[4], and 20514 below uses lsGatePos[5]. The gate index, not the
        // id order, decides where each NPC stands.
        Common.Singleton<resLoad>.Instance.loadResAsync<SpinePlugin>("Prefab/object/20515", null, (sp,_o) =>
        {
            sp = (SpinePlugin)Instantiate(sp);
            npc_20515 = sp.gameObject;
            sp.transform.parent = this.transform;
            sp.transform.localPosition = new UnityEngine.Vector3(lsGatePos[4].x, lsGatePos[4].y, lsGatePos[4].y);
            sp.play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOP, null, "idle"));
            re.RegisterDownEvent(sp.transform, sp, p =>
                {
                    SpinePlugin s = p as SpinePlugin;
                    s.play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.NONE, null, "touch"));
                });
            re.RegisterUpEvent(sp.transform, sp, p =>
                {
                    SpinePlugin s = p as SpinePlugin;
                    s.play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOPLAST, null, "pop", "idle"));
                    RoleMove(sp.transform.localPosition.x, () =>
                    {
                        new npcSay_button().showNpcSay(20515);
                        Common.Singleton<cmdAssign>.Instance.sendCmd(cmdAssign.CMD.fc_clickOneNPC, sp.gameObject.name);
                    });
                });
            // This NPC gets only a name label, from the name field of its job-info record.
            // setNameInfo places it at the lower slot because there is no job line under it.
            setNameInfo(sp, Common.Singleton<GameData>.Instance._ldb.getJobInfo(20515).name);
            CheckModelCounter(cb);
        });

        modelCounter++;
        Common.Singleton<resLoad>.Instance.loadResAsync<SpinePlugin>("Prefab/object/20514", null, (sp,_o) =>
        {
            sp = (SpinePlugin)Instantiate(sp);
            npc_20514 = sp.gameObject;
            sp.transform.parent = this.transform;
            sp.transform.localPosition = new UnityEngine.Vector3(lsGatePos[5].x, lsGatePos[5].y, lsGatePos[5].y);
            sp.play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOP, null, "idle"));
            re.RegisterDownEvent(sp.transform, sp, p =>
                {
                    SpinePlugin s = p as SpinePlugin;
                    s.play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.NONE, null, "touch"));
                });
            re.RegisterUpEvent(sp.transform, sp, p =>
                {
                    SpinePlugin s = p as SpinePlugin;
                    s.play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOPLAST, null, "pop", "idle"));
                    RoleMove(sp.transform.localPosition.x, () =>
                    {
                        new npcSay_button().showNpcSay(20514);
                        Common.Singleton<cmdAssign>.Instance.sendCmd(cmdAssign.CMD.fc_clickOneNPC, sp.gameObject.name);
                    });
                });
            setJobInfo(sp, Common.Singleton<GameData>.Instance._ldb.getJobInfo(20514).name, Common.Singleton<GameData>.Instance._ldb.getJobInfo(20514).job);
            CheckModelCounter(cb);
        });

        modelCounter++;
        Common.Singleton<resLoad>.Instance.loadResAsync<SpinePlugin>("Prefab/object/20516", null, (sp,_o) =>
        {
            sp = (SpinePlugin)Instantiate(sp);
            npc_20516 = sp.gameObject;
            sp.transform.parent = this.transform;
            sp.transform.localPosition = new UnityEngine.Vector3(lsGatePos[6].x, lsGatePos[6].y, lsGatePos[6].y);
            sp.play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOP, null, "idle"));
            re.RegisterDownEvent(sp.transform, sp, p =>
                {
                    SpinePlugin s = p as SpinePlugin;
                    s.play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.NONE, null, "touch"));
                });
            re.RegisterUpEvent(sp.transform, sp, p =>
                {
                    SpinePlugin s = p as SpinePlugin;
                    s.play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOPLAST, null, "pop", "idle"));
                    RoleMove(sp.transform.localPosition.x, () =>
                    {
                        new npcSay_button().showNpcSay(20516);
                        Common.Singleton<cmdAssign>.Instance.sendCmd(cmdAssign.CMD.fc_clickOneNPC, sp.gameObject.name);
                    });
                });
            setJobInfo(sp, Common.Singleton<GameData>.Instance._ldb.getJobInfo(20516).name, Common.Singleton<GameData>.Instance._ldb.getJobInfo(20516).job);
            CheckModelCounter(cb);
        });
    }

    /// <summary>
    /// base.Init runs first so that members from cityScene, such as re, are set up before this
    /// scene registers its own input and task handlers.
    /// </summary>
    protected override void Init()
    {
        base.Init();
        // Requests sign-in info and passes the reply to the handler's fn_0x31_0x0F.
        sendPack.GetSigninInfo(true, (s, p, b) => { b.fn_0x31_0x0F(p, s); });

        // These four positions must stay in step with the Random.Range bound below.
        lsTaskClickPos.Add(new UnityEngine.Vector3(8.97f, -0.24f, 0.00f));
        lsTaskClickPos.Add(new UnityEngine.Vector3(2.25f, 1.50f, 0.00f));
        lsTaskClickPos.Add(new UnityEngine.Vector3(-5.10f, 0.00f, 0.00f));
        lsTaskClickPos.Add(new UnityEngine.Vector3(-9.40f, 0.20f, 0.00f));

        // Releasing the "taskClick" child sends fc_clickOnePlace with no extra data.
        re.RegisterUpEvent(transform.Find("taskClick"), transform.Find("taskClick").gameObject, p =>
        {
            Common.Singleton<cmdAssign>.Instance.sendCmd(cmdAssign.CMD.fc_clickOnePlace);
        });
        // The integer Random.Range excludes its upper bound, so it returns 0 to 3 and covers
        // exactly the four entries added above. For example, a result of 2 puts the marker at
        // (-5.10, 0, 0).
        transform.Find("taskClick").localPosition = lsTaskClickPos[UnityEngine.Random.Range(0, 4)];
        
        // The three events share one refresh through overloads of setNPCMark. Each EventHandler
        // constructor picks the overload whose argument type matches the event.
        Common.Singleton<GameData>.Instance._roleInfo.taskMgr.getEvent += new EventHandler<TaskGetArgs>(setNPCMark);
        Common.Singleton<GameData>.Instance._roleInfo.taskMgr.updateEvent += new EventHandler<TaskUpdateEventArgs>(setNPCMark);
        Common.Singleton<GameData>.Instance._roleInfo.taskMgr.finishEvent += new EventHandler<TaskFinishArgs>(setNPCMark);
        Common.Singleton<GameData>.Instance._roleInfo.taskMgr.cancelEvent += new EventHandler<TaskFinishArgs>(cancelTask);
    }

    /// <summary>
    /// Undoes Init: it clears the click positions, unsubscribes the task handlers, and nulls the
    /// mark and NPC references so this scene holds none of them.
    /// </summary>
    protected override void Destroy()
    {
        base.Destroy();
        lsTaskClickPos.Clear();

        // A new delegate built from the same method and target compares equal to the one added in
        // Init, so -= removes the original subscription.
        Common.Singleton<GameData>.Instance._roleInfo.taskMgr.getEvent -= new EventHandler<TaskGetArgs>(setNPCMark);
        Common.Singleton<GameData>.Instance._roleInfo.taskMgr.updateEvent -= new EventHandler<TaskUpdateEventArgs>(setNPCMark);
        Common.Singleton<GameData>.Instance._roleInfo.taskMgr.finishEvent -= new EventHandler<TaskFinishArgs>(setNPCMark);
        Common.Singleton<GameData>.Instance._roleInfo.taskMgr.cancelEvent -= new EventHandler<TaskFinishArgs>(cancelTask);
        missionMark = null;
        mark_20511 = null;
        mark_20512 = null;
        mark_20513 = null;
        mark_20514 = null;
        mark_20515 = null;
        mark_20516 = null;
        npc_20511 = null;
        npc_20512 = null;
        npc_20513 = null;
        npc_20514 = null;
        npc_20515 = null;
        npc_20516 = null;
    }

    /// <summary>
    /// Loads the background sprite, assigns it to the SpriteRenderer of the "Bg" child, and calls
    /// cb only after the assignment.
    /// </summary>
    public void setBg(System.Action cb)
    {
        Common.Singleton<resLoad>.Instance.loadResAsync<Sprite>("BigBg/lwcScene/zhucheng_1", null,
            (sp,_o) =>
            {
                Transform bg = transform.Find("Bg");
                bg.GetComponent<SpriteRenderer>().sprite = sp;
                cb();
            });
    }

    /// <summary>
    /// Builds two door instances from the same prefab, one after the other. The right door is only
    /// requested from inside the left door's callback, and cb runs once the right door is placed.
    /// The two name sprites load on their own and are not waited for.
    /// </summary>
    public void initDoor(System.Action cb)
    {
        Common.Singleton<resLoad>.Instance.loadResAsync<SpinePlugin>("Prefab/spine/ui/door", null,
            (sp, o) => 
            {
                sp = (SpinePlugin)Instantiate(sp);
                sp.transform.parent = this.transform;
                // Left door at x = -13, scaled up by 1.2.
                sp.transform.localPosition = new UnityEngine.Vector3(-13f, -2f, -2f);
                sp.transform.localScale = new UnityEngine.Vector3(1.2f, 1.2f, 1.2f);
                sp.play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOP, null, "village_1"));
                // Releasing the left door plays "village_2" then "village_1". The role is moved
                // onto the door object, with intoMainScene as the completion action.
                re.RegisterUpEvent(sp.transform, sp, p =>
                {
                    SpinePlugin s = p as SpinePlugin;
                    s.play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOPLAST, null, "village_2", "village_1"));
                    MoveMgr.MoveToObj(selfRoleInfo.self.transform, sp.transform, selfRoleInfo.sp, intoMainScene, 7);
                });
                // Attaches a translucent name sprite (alpha 200 of 255) to the door's "xg_z" bone,
                // so the label follows that bone's animation.
                Common.Singleton<resLoad>.Instance.loadResAsync<Sprite>("BigBg/ui/shared/csm_yxc", null,
                    (x, y) =>
                    {
                        GameObject nameObject = new GameObject("Name");
                        nameObject.transform.SetParent(sp.getBone("xg_z").transform);
                        nameObject.AddComponent<SpriteRenderer>().sprite = x;
                        nameObject.GetComponent<SpriteRenderer>().color = new Color32(255, 255, 255, 200);
                        nameObject.transform.localPosition = new Vector3(0.68f, 0f, -0.1f);
                    });

                // Loads a second copy of the door prefab for the right side at x = 13, using the
                // "map_1"/"map_2" animations.
                Common.Singleton<resLoad>.Instance.loadResAsync<SpinePlugin>("Prefab/spine/ui/door", null, (sp2, o2) =>
                {
                    sp2 = (SpinePlugin)Instantiate(sp2);
                    sp2.transform.parent = this.transform;
                    sp2.transform.localPosition = new UnityEngine.Vector3(13f, -2f, -2f);
                    sp2.transform.localScale = new UnityEngine.Vector3(1.2f, 1.2f, 1.2f);
                    sp2.play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOP, null, "map_1"));

                    re.RegisterUpEvent(sp2.transform, sp2, p2 =>
                    {
                        SpinePlugin s = p2 as SpinePlugin;
                        s.play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOPLAST, null, "map_2", "map_1"));
                        // The role walks to the right door's x position, and intoChapter is the
                        // completion action.
                        RoleMove(sp2.transform.localPosition.x, intoChapter, false);
                    });

                    Common.Singleton<resLoad>.Instance.loadResAsync<Sprite>("BigBg/ui/shared/csm_sj", null,
                        (x, y) =>
                        {
                            GameObject nameObject2 = new GameObject("Name");
                            nameObject2.transform.SetParent(sp2.getBone("xg_z").transform);
                            nameObject2.AddComponent<SpriteRenderer>().sprite = x;
                            nameObject2.GetComponent<SpriteRenderer>().color = new Color32(255, 255, 255, 200);
                            nameObject2.transform.localPosition = new Vector3(0.68f, 0f, -0.1f);
                        });

                    // Called after the right door is set up, which also means the left door
                    // exists, but not after the name sprites.
                    cb();
                });
            });
    }

    /// <summary>
    /// Loads and clones the mission-mark prefab into this scene. It is kept disabled because it
    /// only serves as the template that setNPCMark clones, and cb runs after it is stored.
    /// </summary>
    public void initMissionMark(System.Action cb)
    {
        Common.Singleton<resLoad>.Instance.loadResAsync<SpinePlugin>("Prefab/spine/scene/missionMark", null,
            (m, _m) =>
            {
                m = (SpinePlugin)Instantiate(m);
                missionMark = m.gameObject;
                m.transform.parent = this.transform;
                // Clones of an inactive object start inactive, which is why setNPCMark explicitly
                // activates each new mark.
                m.gameObject.SetActive(false);
                cb();
            });
    }

    /// <summary>
    /// Sends a move request for the fixed chapter 101, gate 10. It switches to "mainScene" behind a
    /// black loading screen only if the reply handler fn_0x35_0x01 accepts the reply.
    /// </summary>
    private void intoMainScene()
    {
        MAPID map = new MAPID();
        map.chapter = 101;
        map.gate = 10;
        sendPack.moveTo(map.mapId, true, true, (s, p, d) =>
        {
            // A false result leaves the player in this scene, with no loading screen and no scene
            // change.
            if (!d.fn_0x35_0x01(p, s))
            {
                return;
            }

            Common.Singleton<LoadingMgr>.Instance.Show(ShowLoadingType.BLACK, () =>
            {
                Common.DDOLSingleton<changeScreen>.Instance.change<cg_mainScene>("mainScene");
            });
        });
    }

    /// <summary>
    /// 进入世界地图
    /// </summary>
    private void intoWorld()
    {
        // A team id of 0 is treated as having no team. A message box is shown and nothing else
        // happens.
        if (Common.Singleton<GameData>.Instance._roleInfo.teamInfo.teamId == 0)
        {
            Common.DDOLSingleton<UI_MsgBox>.Instance.NewBox("组队副本须组队前往");
            return;
        }
        Common.Singleton<LoadingMgr>.Instance.Show(ShowLoadingType.BLACK, () =>
        {
            cg_worldMap a = Common.DDOLSingleton<changeScreen>.Instance.change<cg_worldMap>("worldMap");
            // The new world-map screen is returned by change and then set to multiple-gate mode.
            a.setMode(GATE_MODE.GATEMODEL_MULTIPLE);
        });
    }

    /// <summary>
    /// Needs a team, like intoWorld. It picks the highest chapter the team has reached that also
    /// has a chapter config, then requests a move there with flag 2 and changes to "chapterScene"
    /// only if the reply is accepted.
    /// </summary>
    private void intoChapter()
    {
        if (Common.Singleton<GameData>.Instance._roleInfo.teamInfo.teamId == 0)
        {
            Common.DDOLSingleton<UI_MsgBox>.Instance.NewBox("组队副本须组队前往");
            return;
        }
        MAPID map = new MAPID();
        byte chapter = Common.Singleton<GameData>.Instance._roleInfo.teamInfo.getMaxChapter();
        // Counts down from the team's maximum chapter until a config is found. Example: if the
        // maximum is 5 and chapter 5 has no config but 4 does, chapter ends as 4. If none is
        // found, the loop stops at 0.
        for (; chapter > 0 && Common.Singleton<GameData>.Instance._ldb.getChapterConfigInfo(chapter) == null; chapter--) ;
        map.chapter = chapter;
        map.flag = 2;
        sendPack.moveTo(map.mapId, true, true, (s, p, d) =>
        {
            if (!d.fn_0x35_0x01(p, s))
            {
                return;
            }

            Common.Singleton<LoadingMgr>.Instance.Show(ShowLoadingType.BLACK, () =>
            {
                Common.DDOLSingleton<changeScreen>.Instance.change<cg_chapterScene>("chapterScene");
            });
        });
    }

    /// <summary>
    /// Creates two NGUI labels on the UI layer as children of the NPC, the name above and the job
    /// below. Both use the shared _font2 with an 8-direction grey outline.
    /// </summary>
    private void setJobInfo(SpinePlugin sp, string _name, string _job)
    {
        GameObject name = new GameObject("name");
        Common.COM.SetLayer(name.transform, "UI");
        GameObject type = new GameObject("type");
        Common.COM.SetLayer(type.transform, "UI");
        UILabel name_label = name.AddComponent<UILabel>();
        UILabel type_label = type.AddComponent<UILabel>();
        name.transform.SetParent(sp.transform);
        // The name sits 0.3 units above the job line (2.31 against 2.01). The z of -2 is the same
        // for both labels.
        name.transform.localPosition = new UnityEngine.Vector3(0f, 2.31f, -2f);
        // NGUI label sizes are in pixels, so a 0.01 scale turns a 22-pixel font into about 0.22
        // local units next to the spine model.
        name.transform.localScale = new UnityEngine.Vector3(0.01f, 0.01f, 0.01f);
        type.transform.SetParent(sp.transform);
        type.transform.localPosition = new UnityEngine.Vector3(0f, 2.01f, -2f);
        type.transform.localScale = new UnityEngine.Vector3(0.01f, 0.01f, 0.01f);
        name_label.trueTypeFont = Common.Singleton<GameData>.Instance._font2;
        name_label.fontSize = 22;
        name_label.text = _name;
        // ResizeFreely lets the label widen to fit any name length instead of clipping or
        // shrinking it.
        name_label.overflowMethod = UILabel.Overflow.ResizeFreely;
        name_label.effectStyle = UILabel.Effect.Outline8;
        name_label.effectColor = new Color32(79, 79, 79, 255);
        name_label.effectDistance = new Vector2(2f, 2f);
        name_label.color = new Color32(255, 255, 0, 255);
        type_label.trueTypeFont = Common.Singleton<GameData>.Instance._font2;
        type_label.fontSize = 18;
        type_label.text = _job;
        type_label.overflowMethod = UILabel.Overflow.ResizeFreely;
        type_label.effectStyle = UILabel.Effect.Outline8;
        type_label.effectColor = new Color32(64, 64, 64, 255);
        type_label.effectDistance = new Vector2(2f, 2f);
        type_label.color = new Color32(255, 255, 255, 255);
    }

    /// <summary>
    /// Single-line variant of setJobInfo. It uses the same name style but places the line at the
    /// job line's height, 2.01, with z 0.
    /// </summary>
    private void setNameInfo(SpinePlugin sp, string _name)
    {
        GameObject name = new GameObject("name");
        Common.COM.SetLayer(name.transform, "UI");
        UILabel name_label = name.AddComponent<UILabel>();
        name.transform.SetParent(sp.transform);
        name.transform.localPosition = new UnityEngine.Vector3(0f, 2.01f, 0f);
        name.transform.localScale = new UnityEngine.Vector3(0.01f, 0.01f, 0.01f);
        name_label.trueTypeFont = Common.Singleton<GameData>.Instance._font2;
        name_label.fontSize = 22;
        name_label.text = _name;
        name_label.overflowMethod = UILabel.Overflow.ResizeFreely;
        name_label.effectStyle = UILabel.Effect.Outline8;
        name_label.effectColor = new Color32(79, 79, 79, 255);
        name_label.effectDistance = new Vector2(2f, 2f);
        name_label.color = new Color32(255, 255, 0, 255);
    }

    /// <summary>
    /// Decides whether one NPC shows a mark. It asks the task manager which tasks match this Talk
    /// condition; if none match, the mark is hidden, except for NPC 20513 under the condition
    /// below. If some match, the mark shows when CheckFinishOthers returns true for any of them and
    /// hides otherwise. Mark is passed by ref so a newly created clone is stored in the caller's
    /// field.
    /// </summary>
    private void setNPCMark(TaskEventArgs args, ref GameObject Mark, GameObject NPC)
    {
        List<ushort> taskIdList = new List<ushort>();
        // The list returned by CheckIsTask replaces the empty list created on the line above.
        taskIdList = Common.Singleton<GameData>.Instance._roleInfo.taskMgr.CheckIsTask(args);
        if (taskIdList.Count == 0)
        {
            if (Mark != null)
            {
                Mark.gameObject.SetActive(false);
            }

            // Only 20513 has this extra rule. With no matching task, it still shows a mark when
            // CanGetCnt is above 0 and the current main task id is at least 10113.
            if (args.typeId == 20513)
            {
                if (Common.Singleton<GameData>.Instance._roleInfo.taskMgr.CanGetCnt > 0 && Common.Singleton<GameData>.Instance._roleInfo.taskMgr.GetCurMainTaskId() >= 10113)
                {
                    if (Mark == null)
                    {
                        // First showing for this NPC: the template is cloned, parented to the NPC,
                        // and placed 2.7 above and 2.7 in front of it. This needs both missionMark
                        // and NPC to be set.
                        Mark = UnityEngine.Object.Instantiate(missionMark);
                        Mark.transform.parent = NPC.transform;
                        Mark.transform.localPosition = new Vector3(0f, 2.7f, -2.7f);
                        Mark.SetActive(true);
                    }
                    else
                    {
                        Mark.gameObject.SetActive(true);
                    }
                }
            }
        }
        else
        {
            // Collects one result per matching task. Example: results [false, true] contain a
            // true, so the mark is shown.
            List<bool> finishList = new List<bool>();
            for (int i = 0; i < taskIdList.Count; i++)
            {
                bool isFinish = Common.Singleton<GameData>.Instance._roleInfo.taskMgr.CheckFinishOthers(taskIdList[i], args.typeId);
                finishList.Add(isFinish);
            }
            if (finishList.Contains(true))
            {
                if (Mark == null)
                {
                    Mark = UnityEngine.Object.Instantiate(missionMark);
                    Mark.transform.parent = NPC.transform;
                    Mark.transform.localPosition = new Vector3(0f, 2.7f, -2.7f);
                    Mark.SetActive(true);
                }
                else
                {
                    Mark.SetActive(true);
                }
            }
            else if (Mark != null)
            {
                Mark.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Refreshes all six marks once and then calls cb. It must run after LoadModel and
    /// initMissionMark have finished, because marks are cloned from missionMark and parented to the
    /// npc_ objects.
    /// </summary>
    public void getNPCMission(System.Action cb)
    {
        setNPCMark(te_20511, ref mark_20511, npc_20511);
        setNPCMark(te_20512, ref mark_20512, npc_20512);
        setNPCMark(te_20513, ref mark_20513, npc_20513);
        setNPCMark(te_20514, ref mark_20514, npc_20514);
        setNPCMark(te_20515, ref mark_20515, npc_20515);
        setNPCMark(te_20516, ref mark_20516, npc_20516);
        cb();
    }

    /// <summary>
    /// Task-get handler. It ignores its arguments and re-evaluates all six NPCs, as do the update
    /// and finish overloads below.
    /// </summary>
    private void setNPCMark(object sender, TaskGetArgs e)
    {
        setNPCMark(te_20511, ref mark_20511, npc_20511);
        setNPCMark(te_20512, ref mark_20512, npc_20512);
        setNPCMark(te_20513, ref mark_20513, npc_20513);
        setNPCMark(te_20514, ref mark_20514, npc_20514);
        setNPCMark(te_20515, ref mark_20515, npc_20515);
        setNPCMark(te_20516, ref mark_20516, npc_20516);
    }

    private void setNPCMark(object sender, TaskUpdateEventArgs e)
    {
        setNPCMark(te_20511, ref mark_20511, npc_20511);
        setNPCMark(te_20512, ref mark_20512, npc_20512);
        setNPCMark(te_20513, ref mark_20513, npc_20513);
        setNPCMark(te_20514, ref mark_20514, npc_20514);
        setNPCMark(te_20515, ref mark_20515, npc_20515);
        setNPCMark(te_20516, ref mark_20516, npc_20516);
    }

    private void setNPCMark(object sender, TaskFinishArgs e)
    {
        setNPCMark(te_20511, ref mark_20511, npc_20511);
        setNPCMark(te_20512, ref mark_20512, npc_20512);
        setNPCMark(te_20513, ref mark_20513, npc_20513);
        setNPCMark(te_20514, ref mark_20514, npc_20514);
        setNPCMark(te_20515, ref mark_20515, npc_20515);
        setNPCMark(te_20516, ref mark_20516, npc_20516);
    }

    private void cancelTask(object sender, TaskFinishArgs e)
    {

    }
}
